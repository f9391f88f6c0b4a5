/*
 * Xunit tests of the gameplay scripts: enemy patrol and attack switching, the fade, the HUD,
 * pause, death and mission end, level progress, fire and health pickups, the intro path and the
 * main menu. The assembly attribute turns off parallel runs for every test class, because the
 * engine, Time, Input, PlayerPrefs and the scripts' static fields are shared. Hud, Enemy and Menu
 * lay out what a scene would hold. Each test then advances the fixed 30-frame-a-second clock and
 * checks positions, active flags, Time.timeScale, the recorded GUI draws and Engine.log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShooterTests
{
	// The HUD controller and what it refers to, as a gameplay scene holds them.
	static GameControllerNew Hud()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Third Person Control (Green)") { tag = "Player" }.AddComponent<PlayerHealthGreen>();
		var hud = new GameObject("Game Controller").AddComponent<GameControllerNew>();
		// Each public GameObject or Texture field gets a fresh object named after it, so GUI draws
		// are recorded under names such as clockFGGreen and crossHair.
		foreach (var field in typeof(GameControllerNew).GetFields())
			if (field.FieldType == typeof(GameObject))
				field.SetValue(hud, new GameObject(field.Name));
			else if (field.FieldType == typeof(Texture))
				field.SetValue(hud, new Texture { name = field.Name });
		foreach (var panel in new[] { hud.zoomTexGO, hud.pauseMenu, hud.PausedPanel, hud.losePanel, hud.gameOverMenu, hud.missionCompletedMenu })
			panel.SetActive(false);
		// FireButton.Start resets the static isZoomGreen, which would otherwise carry over from an
		// earlier test.
		hud.fireButtonGrGO.AddComponent<FireButton>();
		hud.mySkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle() } };
		return hud;
	}

	// A patrolling enemy at its post, with the attack AI and the switch between them.
	static (GameObject, EnemyPatrolAI, EnemyAI) Enemy(GameObject player)
	{
		var enemy = new GameObject("Enemy");
		enemy.AddComponent<Animation>();
		var patrol = enemy.AddComponent<EnemyPatrolAI>();
		patrol.navAgent = enemy.AddComponent<NavMeshAgent>();
		patrol.runAnim = new AnimationClip { name = "run" };
		patrol.StaticAnimations = new[] { new AnimationClip { name = "idle" }, new AnimationClip { name = "look" } };
		patrol.AllDestinations = new[] { new GameObject("Post").transform };
		patrol.currentDest = patrol.AllDestinations[0];
		patrol.patrolPointLeastDelay = 1;
		patrol.patrolPointMostDelay = 2;
		var attack = enemy.AddComponent<EnemyAI>();
		attack.target = player.transform;
		attack.navAgent = patrol.navAgent;
		var guard = enemy.AddComponent<PatrolAndAIswitch>();
		guard.tagetRootObject = player;
		guard.isPatrollingEnemy = true;
		return (enemy, patrol, attack);
	}

	static MainMenu Menu()
	{
		var menu = new GameObject("MainMenu Music").AddComponent<MainMenu>();
		menu.mainMenuPanel = new GameObject("Main");
		menu.QuitDialoguePanel = new GameObject("Quit");
		menu.optionsPanel = new GameObject("Options");
		menu.QuitDialoguePanel.SetActive(false);
		menu.optionsPanel.SetActive(false);
		menu.helpScreen = new Texture { name = "help" };
		Engine.Step();
		return menu;
	}

	[Fact]
	public void PatrolWalksToItsPointIdlesForItsDelayThenGoesOn()
	{
		Engine.Reset();
		var enemy = new GameObject("Enemy");
		var anim = enemy.AddComponent<Animation>();
		var patrol = enemy.AddComponent<EnemyPatrolAI>();
		patrol.navAgent = enemy.AddComponent<NavMeshAgent>();
		patrol.patrolspeed = 10;
		patrol.runAnim = new AnimationClip { name = "run" };
		patrol.StaticAnimations = new[] { new AnimationClip { name = "idle" }, new AnimationClip { name = "look" } };
		patrol.patrolPointLeastDelay = 1;
		patrol.patrolPointMostDelay = 2;
		patrol.AllDestinations = new[] { new GameObject("Point A").transform };
		patrol.currentDest = patrol.AllDestinations[0];
		patrol.currentDest.position = new Vector3(20, 0, 0);
		Engine.Step();
		Assert.True(anim.IsPlaying("run"));
		Engine.Run(2);
		float x = enemy.transform.position.x;
		// At patrolspeed 10 the agent covers 1/3 unit a frame, so one Step plus 60 frames could
		// carry it past 20. An x between 15 and 16 shows that it halted four to five units short,
		// about 1.5 s in, and stayed there.
		Assert.True(x > 15 && x < 16);
		Assert.True(anim.IsPlaying("idle") ^ anim.IsPlaying("look"));
		patrol.AllDestinations = new[] { new GameObject("Point B").transform };
		patrol.AllDestinations[0].position = new Vector3(-20, 0, 0);
		// 0.3 s later, about 0.8 s after it stopped and within the least delay of 1 s, it has not
		// moved toward the new point at -20. A further second starts it running there.
		Engine.Run(0.3f);
		Assert.Equal(x, enemy.transform.position.x);
		Engine.Run(1);
		Assert.True(enemy.transform.position.x < x);
		Assert.True(anim.IsPlaying("run"));
	}

	[Fact]
	public void EnemyAttacksWhenThePlayerIsNearAndPatrolsWhenHeGetsAway()
	{
		Engine.Reset();
		var player = new GameObject("Third Person Control (Green)") { tag = "Player" };
		player.transform.position = new Vector3(50, 0, 0);
		var (enemy, patrol, attack) = Enemy(player);
		Engine.Step();
		Assert.Equal((true, false), (patrol.enabled, attack.enabled));
		// At 25 units, inside giveUpDistance 40 and closer than the 50 at which it patrolled, the
		// attack turns on. EnemyAI then chases at attackSpeed 4, so after a second x is past 3.
		player.transform.position = new Vector3(25, 0, 0);
		Engine.Run(1);
		Assert.Equal((false, true), (patrol.enabled, attack.enabled));
		Assert.True(enemy.transform.position.x > 3);
		// At about 96 units, beyond giveUpDistance, EnemyAI sets startPatrolAgain, and within
		// three frames the patrol is back on.
		player.transform.position = new Vector3(100, 0, 0);
		Engine.Run(0.1f);
		Assert.Equal((true, false), (patrol.enabled, attack.enabled));
	}

	[Fact]
	public void EnemySeesOnlyAPlayerThatIsTheFirstThingItsRayMeets()
	{
		Engine.Reset();
		var soldier = new GameObject("Soldier") { tag = "PlayerSoldier" };
		soldier.AddComponent<Collider>();
		soldier.transform.position = new Vector3(0, 0, 50);
		var wall = new GameObject("Wall");
		// The wall of radius 2 at z = 40 lies on the line from the origin to the soldier. Raycast
		// meets it at t = 40 - 2 = 38, before the soldier's sphere at 49.5, so the first thing hit
		// is not the player.
		wall.AddComponent<Collider>().radius = 2;
		wall.transform.position = new Vector3(0, 0, 40);
		var (_, patrol, attack) = Enemy(soldier);
		Engine.Run(0.2f);
		Assert.True(patrol.enabled);
		// Raycast skips inactive objects, so with the wall off the soldier is hit first and the
		// attack starts.
		wall.SetActive(false);
		Engine.Run(0.2f);
		Assert.True(attack.enabled);
	}

	[Fact]
	public void FadeCoversTheScreenFadesAndHides()
	{
		Engine.Reset();
		var fader = new GameObject("Fader");
		fader.AddComponent<FadeInOut>().fadeOutTexture = new Texture2D { name = "black" };
		Engine.Step();
		Assert.Equal((new Rect(0, 0, Screen.width, Screen.height), "black"), Engine.screen.Single());
		Assert.Equal(0.8f, GUI.color.a);
		Engine.Run(1);
		Assert.True(fader.activeSelf);
		// The fade starts at alpha 0.8 over the whole screen. It is below 0.6 after a second, and
		// 0.3 s later the fader has turned itself off.
		Assert.True(GUI.color.a < 0.6f);
		Engine.Run(0.3f);
		Assert.False(fader.activeSelf);
	}

	[Fact]
	public void HudDrawsScoreHealthCrosshairZoomAndBlinksAtMostOnceASecond()
	{
		Engine.Reset();
		var hud = Hud();
		Engine.Step();
		// The full green bar is (int)(720 * 0.35) / 1.23 = 252 / 1.23, about 204.9 wide at health
		// 1000. At 500 it is half that, so its width scales with myHealth.
		float full = (int)(Screen.height * 0.35f) / 1.23f;
		Assert.Contains(Engine.screen, e => e.what == "clockFGGreen" && Math.Abs(e.rect.width - full) < 0.01);
		Assert.Contains(Engine.screen, e => e.what == "0");
		Assert.Contains(Engine.screen, e => e.what == "crossHair");
		PlayerHealthGreen.myHealth = 500;
		Engine.Step();
		Assert.Contains(Engine.screen, e => e.what == "clockFGGreen" && Math.Abs(e.rect.width - full / 2) < 0.01);
		// This clicks (1100.8, 396) on the 1280 by 720 screen. Input hands the click to GUI on the
		// next Step, and the first Button whose rect holds it takes it. The zoom narrows the view
		// from 60 to below 30 degrees and drops the crosshair.
		Input.Click(Screen.width * 0.86f, Screen.height * 0.55f);
		Engine.Run(1);
		Assert.True(FireButton.isZoomGreen);
		Assert.True(hud.zoomTexGO.activeSelf);
		Assert.True(Camera.main.fieldOfView < 30);
		Assert.DoesNotContain(Engine.screen, e => e.what == "crossHair");
		// After blinkSwitchPlayer is set, startBlink is still false at 1.6 s and 2.1 s and becomes
		// true by 2.7 s.
		GameControllerNew.blinkSwitchPlayer = true;
		Engine.Run(1.6f);
		Assert.False(hud.startBlink);
		Engine.Run(0.5f);
		Assert.False(hud.startBlink);
		Engine.Run(0.6f);
		Assert.True(hud.startBlink);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Engine.Reset();
		var hud = Hud();
		Engine.Step();
		Input.Press(KeyCode.Escape);
		Engine.Run(1);
		Assert.True(GameControllerNew.isPause);
		Assert.Equal((true, true, false, false, 0f), (hud.PausedPanel.activeSelf, hud.pauseMenu.activeSelf, hud.Joystick.activeSelf, hud.pauseButton.activeSelf, Time.timeScale));
		// With timeScale 0, Time.time stands still but Update still runs every Step, so the second
		// Escape is seen and the scale goes back to 1.
		Input.Press(KeyCode.Escape);
		Engine.Run(0.1f);
		Assert.Equal((false, false, true, true, 1f), (hud.PausedPanel.activeSelf, hud.pauseMenu.activeSelf, hud.Joystick.activeSelf, hud.pauseButton.activeSelf, Time.timeScale));
	}

	[Fact]
	public void HeroDeathHidesControlsAndGameOverShowsTheMenu()
	{
		Engine.Reset();
		var hud = Hud();
		Engine.Step();
		GameControllerNew.heroDied = true;
		// A death hides all four controls and slows time below 0.6 within a second. Setting
		// isGameOver then shows the lose panel and the game-over menu on the next Step.
		Engine.Run(1);
		Assert.False(hud.Joystick.activeSelf || hud.TouchPad.activeSelf || hud.fireButtonGrGO.activeSelf || hud.pauseButton.activeSelf);
		Assert.True(Time.timeScale < 0.6f);
		GameControllerNew.isGameOver = true;
		Engine.Step();
		Assert.Equal((true, true, false), (hud.losePanel.activeSelf, hud.gameOverMenu.activeSelf, hud.PausedBtn.activeSelf));
	}

	[Fact]
	public void MissionCompleteMenuShowsAfterFifteenSecondsThenTimeStops()
	{
		Engine.Reset();
		var hud = Hud();
		Engine.Step();
		GameControllerNew.missionCompleted = true;
		// The menu appears between 14.5 and 15.5 s after missionCompleted, and by 17 s time has
		// stopped.
		Engine.Run(14.5f);
		Assert.False(hud.missionCompletedMenu.activeSelf);
		Engine.Run(1);
		Assert.True(hud.missionCompletedMenu.activeSelf);
		Engine.Run(1.5f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void NextLevelUnlocksTheOneAfterSavesAndReloadsIntoIt()
	{
		Engine.Reset();
		GameControllerNew hud = null;
		LevelLoad levels = null;
		Engine.scenes = new[] { "MainMenu", "GamePlay" };
		// Each load rebuilds the HUD and a LevelLoad with eight levels, while PlayerPrefs survive
		// because only Reset clears them.
		Engine.loadScene = _ =>
		{
			hud = Hud();
			levels = new GameObject("Level Load").AddComponent<LevelLoad>();
			levels.levels = Enumerable.Range(1, 8).Select(n => new GameObject("Level" + n)).ToArray();
		};
		Application.LoadLevel(1);
		Engine.Run(0.1f);
		// From level 0, NxtLevevl unlocks Level2, saves SelectLevel 1 and reloads; the rebuilt
		// LevelLoad reads 1 and leaves only Level2 active.
		hud.NxtLevevl();
		Engine.Run(0.1f);
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("Level2"), PlayerPrefs.GetInt("SelectLevel"), LevelLoad.selectedLevel));
		Assert.Equal(new[] { "Level2" }, levels.levels.Where(l => l.activeSelf).Select(l => l.name));
	}

	[Fact]
	public void RestartReloadsAndMenuLoadsSceneZeroWithTimeRunning()
	{
		Engine.Reset();
		GameControllerNew hud = null;
		Engine.scenes = new[] { "MainMenu", "GamePlay" };
		Engine.loadScene = _ => hud = Hud();
		Application.LoadLevel(1);
		Engine.Step();
		Time.timeScale = 0;
		hud.Restart();
		Assert.Equal(1, Time.timeScale);
		Engine.Step();
		Time.timeScale = 0;
		hud.MenuClicked();
		Assert.Equal(1, Time.timeScale);
		Engine.Step();
		// Restart and MenuClicked each start the Large activity indicator before loading, and
		// MenuClicked loads scene 0, MainMenu.
		Assert.Equal(new[] { "load GamePlay", "activity indicator Large", "load GamePlay", "activity indicator Large", "load MainMenu" }, Engine.log);
	}

	[Fact]
	public void ControllerRulesEscapeIgnoredAfterDeathOrMissionAndLevelStopsAtSeven()
	{
		Engine.Reset();
		var hud = Hud();
		Engine.Step();
		GameControllerNew.heroDied = true;
		Input.Press(KeyCode.Escape);
		Engine.Run(0.2f);
		Assert.False(GameControllerNew.isPause);
		GameControllerNew.heroDied = false;
		GameControllerNew.missionCompleted = true;
		Input.Press(KeyCode.Escape);
		Engine.Run(0.2f);
		Assert.False(GameControllerNew.isPause);
		// Index 7 is the eighth and last level, so NxtLevevl keeps it at 7, saves it and marks
		// Level8. No Step follows, and the next test's Reset clears any load it queued.
		LevelLoad.selectedLevel = 7;
		hud.NxtLevevl();
		Assert.Equal((7, 7, 1), (LevelLoad.selectedLevel, PlayerPrefs.GetInt("SelectLevel"), PlayerPrefs.GetInt("Level8")));
	}

	[Fact]
	public void FireTakesFiveHealthAFrameWithinReach()
	{
		Engine.Reset();
		var player = new GameObject("Third Person Control (Green)");
		player.AddComponent<PlayerHealthGreen>();
		var fire = new GameObject("Fire").AddComponent<HealthDownFire>();
		fire.player = player;
		fire.transform.position = new Vector3(1.5f, 0, 0);
		// The fire is 1.5 units away and takes 5 health a frame. The player's Start sets 1000 and
		// the fire's Update runs in that same first frame, so 30 frames give 1000 - 150 = 850.
		Engine.Run(1);
		Assert.Equal(1000 - 30 * 5, PlayerHealthGreen.myHealth);
		player.transform.position = new Vector3(4, 0, 0);
		Engine.Step();
		Assert.Equal(850, PlayerHealthGreen.myHealth);
	}

	[Fact]
	public void IntroRunsItsPathWithEachStepsPoseThenShowsTheMenu()
	{
		Engine.Reset();
		var menu = new GameObject("Menu");
		menu.SetActive(false);
		var hero = new GameObject("Hero");
		var anim = hero.AddComponent<Animation>();
		var intro = hero.AddComponent<IntroAI>();
		intro.navAgent = hero.AddComponent<NavMeshAgent>();
		intro.runAnim = new AnimationClip { name = "run" };
		intro.ActiveMenu = menu;
		intro.AllDestinations = Enumerable.Range(0, 6).Select(k => new GameObject("Point" + k).transform).ToArray();
		intro.StaticAnimations = Enumerable.Range(0, 6).Select(k => new AnimationClip { name = "pose" + k }).ToArray();
		intro.delayTime = Enumerable.Repeat(0.2f, 6).ToArray();
		for (int k = 0; k < 6; k++)
			intro.AllDestinations[k].position = new Vector3(5 * k, 0, 0);
		var poses = new List<string>();
		float slowest = 1;
		// This runs up to 900 frames, or 30 s, until the menu shows. Each pose that newly starts
		// is recorded and must play within 1 unit of its own point, at x = 0, 5, ..., 25.
		for (int i = 0; i < 900 && !menu.activeSelf; i++)
		{
			Engine.Step();
			slowest = Math.Min(slowest, Time.timeScale);
			int k = Array.FindIndex(intro.StaticAnimations, c => anim.IsPlaying(c.name));
			if (k >= 0 && poses.LastOrDefault() != "pose" + k)
			{
				poses.Add("pose" + k);
				Assert.True(Vector3.Distance(hero.transform.position, intro.AllDestinations[k].position) < 1);
			}
		}
		Assert.True(menu.activeSelf);
		Assert.Equal(intro.StaticAnimations.Select(c => c.name), poses);
		Assert.True(slowest < 0.8f);
	}

	[Fact]
	public void HideMeTurnsTheRendererBackOnWithinTwentyUnitsOfTheGreenPlayer()
	{
		Engine.Reset();
		new GameObject("Third Person Control (Green)");
		new GameObject("Third Person Control (Brown)").transform.position = new Vector3(100, 0, 0);
		var crate = new GameObject("Crate");
		var view = crate.AddComponent<Renderer>();
		crate.AddComponent<HideMe>();
		// The crate is 10 units from the green player, inside 20, while the brown one is 100 away.
		crate.transform.position = new Vector3(10, 0, 0);
		view.isVisible = true;
		view.enabled = false;
		Engine.Step();
		Assert.True(view.enabled);
		view.isVisible = false;
		Engine.Step();
		// The isVisible setter refuses to turn true on a disabled renderer, so passing shows the
		// renderer stayed enabled while invisible.
		view.isVisible = true;
		Assert.True(view.enabled && view.isVisible);
	}

	[Fact]
	public void MainMenuQuitDialogHelpChoicesAndLinks()
	{
		Engine.Reset();
		var menu = Menu();
		Input.Press(KeyCode.Escape);
		Engine.Step();
		Assert.Equal((false, true), (menu.mainMenuPanel.activeSelf, menu.QuitDialoguePanel.activeSelf));
		Input.Press(KeyCode.Escape);
		Engine.Step();
		Assert.Equal((true, false), (menu.mainMenuPanel.activeSelf, menu.QuitDialoguePanel.activeSelf));
		menu.HelpClicked();
		Engine.Step();
		Assert.Contains(Engine.screen, e => e.what == "help");
		Input.Press(KeyCode.Space);
		Engine.Step();
		Assert.False(menu.isHelp);
		Assert.Equal(("True", "True"), (PlayerPrefs.GetString("SoundOn"), PlayerPrefs.GetString("MusicOn")));
		menu.SoundOff();
		menu.MusicOff();
		Assert.Equal(("False", "False"), (PlayerPrefs.GetString("SoundOn"), PlayerPrefs.GetString("MusicOn")));
		// Resources.Load here gives a texture only when Resources/more_apps_btn.png sits beside
		// the test binaries.
		menu.LoadMyResources();
		Assert.Equal("more_apps_btn", menu.texApp.name);
		menu.loadingStart();
		menu.MoreApps();
		menu.Quit();
		menu.ExitApp();
		Assert.Equal(new[] { "activity indicator Large", "url https://play.google.com/store/apps/developer?id=Sample+Games", "quit", "quit" }, Engine.log);
	}

	[Fact]
	public void HealthBoxSetsHealthTo850AndIsGone()
	{
		Engine.Reset();
		var player = new GameObject("Third Person Control (Green)").transform;
		var box = new GameObject("Health Box").AddComponent<Healthbox>();
		box.forGreenSoldier = true;
		box.greenPlayer = player;
		box.transform.position = new Vector3(5, 0, 0);
		PlayerHealthGreen.myHealth = 100;
		Engine.Step();
		Assert.Equal(100, PlayerHealthGreen.myHealth);
		// At 5 units the box does nothing. At 1 unit it sets health to 850 and is destroyed, which
		// takes it off the scene list, so Find gives null.
		player.position = new Vector3(4, 0, 0);
		Engine.Step();
		Assert.Equal(850, PlayerHealthGreen.myHealth);
		Assert.Null(GameObject.Find("Health Box"));
	}

	[Fact]
	public void PlayerHealthStartsFullAndTheGameIsOverAfterDeath()
	{
		Engine.Reset();
		var hud = Hud();
		Engine.Step();
		Assert.Equal(1000, PlayerHealthGreen.myHealth);
		GameObject.FindGameObjectWithTag("Player").SendMessage("PlayerHealath", 0f);
		Engine.Step();
		Assert.Equal((0, true, false), (PlayerHealthGreen.myHealth, GameControllerNew.heroDied, GameControllerNew.isGameOver));
		// Invoke counts scaled time and the death slows time below 0.6, so the 2 s delay takes
		// over 3.3 s of frames; 8 s leaves room for it.
		Engine.Run(8);
		Assert.True(hud.gameOverMenu.activeSelf);
	}

	[Fact]
	public void EscapeNeitherClosesHelpNorOpensTheQuitDialogUnderIt()
	{
		Engine.Reset();
		var menu = Menu();
		menu.HelpClicked();
		Input.Press(KeyCode.Escape);
		Engine.Step();
		// With help open, Escape neither closes it nor opens the quit dialog beneath.
		Assert.True(menu.isHelp);
		Assert.False(menu.QuitDialoguePanel.activeSelf);
	}
}
