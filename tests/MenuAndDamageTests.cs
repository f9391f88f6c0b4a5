/*
 * Xunit tests of the menu and settings buttons, the fire and weapon buttons, damage, the back key,
 * level and stage selection and the in-game GUI, all run through the engine's frame loop. Each
 * test starts with Engine.Reset, since the engine's objects, log, scene list and prefs are static
 * and would carry over. Load registers the scene names and makes LayOut the scene builder. A
 * LoadLevel followed by Engine.Step then destroys every object and rebuilds the menu manager and
 * button controller, so menus and buttons point at the new ones.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuAndDamageTests
{
	/// <summary>
	/// Five slots match the indices the buttons use; only 2, 3 and 4 get menus, while 0 and 1 stay
	/// null.
	/// </summary>
	GameObject[] menus;
	BtnController buttons;

	// The menu manager and a button controller, as a scene of the game holds them.
	void LayOut(string scene)
	{
		var manager = new GameObject("Menu Manager").AddComponent<MenuManager>();
		menus = manager.menus = new GameObject[5];
		foreach (var (i, name) in new[] { (2, "PauseMenu"), (3, "GameOver"), (4, "LevelComplete") })
		{
			menus[i] = new GameObject(name);
			menus[i].SetActive(false);
		}
		if (scene == "MainMenu")
			new GameObject("MainMenu");
		buttons = new GameObject("Buttons").AddComponent<BtnController>();
		// The toggles and an AudioSource sit on the controller's own object, so its audio accessor
		// finds a source and a click is logged as "sound click".
		buttons.btnMusic = buttons.gameObject.AddComponent<Toggle>();
		buttons.btnSound = buttons.gameObject.AddComponent<Toggle>();
		buttons.gameObject.AddComponent<AudioSource>();
		buttons.btnClick = new AudioClip { name = "click" };
	}

	void Load(string scene)
	{
		Engine.scenes = new[] { "MainMenu", "GamePlay", "StageSelection", "levelSelection", "SelectLevel", "LoadingScene 4", "Loading Desert" };
		Engine.loadScene = LayOut;
		Application.LoadLevel(scene);
		Engine.Step();
	}

	[Fact]
	public void MenuButtonsOpenCloseAndLoad()
	{
		Engine.Reset();
		Load("GamePlay");
		buttons.ButtonControls("btnPause");
		Assert.Equal((true, 0f), (menus[2].activeSelf, Time.timeScale));
		buttons.ButtonControls("Resume");
		Assert.Equal((false, 1f), (menus[2].activeSelf, Time.timeScale));
		menus[3].SetActive(true);
		// Retry hides GameOver and queues a reload; the Step after it performs the load, so from
		// then on menus and buttons refer to fresh objects.
		buttons.ButtonControls("Retry");
		Assert.False(menus[3].activeSelf);
		Engine.Step();
		menus[4].SetActive(true);
		buttons.ButtonControls("Next");
		Engine.Step();
		buttons.ButtonControls("btnPause");
		buttons.ButtonControls("Menu");
		Engine.Step();
		buttons.ButtonControls("Rate");
		buttons.ButtonControls("More");
		buttons.ButtonControls("Play");
		Engine.Step();
		// Three GamePlay loads come from the first Load, Retry and Next, and Menu loads MainMenu.
		// In that scene Rate and More open the two store links and Play loads StageSelection.
		Assert.Equal(new[] { "load GamePlay", "load GamePlay", "load GamePlay", "load MainMenu",
			"url https://play.google.com/store/apps/details?id=com.example.game",
			"url https://play.google.com/store/apps/developer?id=ExampleStudio", "load StageSelection" }, Engine.log);
	}

	[Fact]
	public void FireButtonAndWeaponSwitch()
	{
		Engine.Reset();
		LayOut("GamePlay");
		var weapons = new GameObject("Weapons").AddComponent<WeaponManager>();
		weapons.weapons = new[] { new GameObject("Rifle"), new GameObject("Sniper") };
		buttons.OnPointerDown(null);
		Assert.True(buttons.IsFire);
		buttons.OnPointerUp(null);
		Assert.False(buttons.IsFire);
		// The first call leaves only Sniper active and the second only Rifle, so the choice goes
		// back and forth between the two.
		buttons.SelectWeapon();
		Assert.Equal((false, true), (weapons.weapons[0].activeSelf, weapons.weapons[1].activeSelf));
		buttons.SelectWeapon();
		Assert.Equal((true, false), (weapons.weapons[0].activeSelf, weapons.weapons[1].activeSelf));
	}

	[Fact]
	public void DamageLowersHpReportsItAndDiesAtZero()
	{
		Engine.Reset();
		new GameObject("Player") { tag = "Player" }.AddComponent<PlayerHealthGreen>();
		var effect = new GameObject("Explosion");
		effect.AddComponent<Rigidbody>();
		var tank = new GameObject("Tank");
		tank.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
		var damage = tank.AddComponent<DamageManager>();
		damage.HitSound = new[] { new AudioClip { name = "hit" } };
		damage.Effect = effect;
		// 40 damage leaves HP at 60, so HP began at 100; that 60 is also passed on as the player's
		// health. The hit sound is logged, but no explosion is made yet.
		damage.ApplyDamage(40, null);
		Assert.Equal((60, 60), (damage.HP, PlayerHealthGreen.myHealth));
		Assert.Equal(new[] { "sound hit" }, Engine.log);
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		// The next 60 damage brings HP to 0. An Explosion clone appears moving at the tank's z
		// velocity of 3, though the original effect's Rigidbody was at rest, and time stops.
		damage.ApplyDamage(60, null);
		Assert.Equal(3, GameObject.Find("Explosion(Clone)").rigidbody.velocity.z);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SettingsTogglesShowAndSaveMusicAndSound()
	{
		Engine.Reset();
		// Music is saved as 1 and Sound not at all, and GetInt gives 0 for a missing key, so the
		// toggles should show on and off.
		PlayerPrefs.SetInt("Music", 1);
		Load("MainMenu");
		new GameObject("MainMenu Music").AddComponent<MainMenu>();
		Engine.Step();
		Assert.Equal((true, false), (buttons.btnMusic.isOn, buttons.btnSound.isOn));
		buttons.btnMusic.isOn = false;
		buttons.ToggleMusic();
		Assert.Equal((0, "False"), (PlayerPrefs.GetInt("Music"), PlayerPrefs.GetString("MusicOn")));
		buttons.btnSound.isOn = true;
		buttons.ToggleSound();
		buttons.Click();
		Assert.Equal((1, "sound click"), (PlayerPrefs.GetInt("Sound"), Engine.log[^1]));
	}

	[Fact]
	public void BackKeyGoesBackAScreenAndQuitsFromTheMainMenu()
	{
		Engine.Reset();
		Load("levelSelection");
		// Each press reaches GetKeyDown on the next Step only, and that Step also performs the
		// load it queues. Three presses therefore step back from levelSelection to StageSelection
		// to MainMenu, and then quit.
		for (int i = 0; i < 3; i++)
		{
			Input.Press(KeyCode.Escape);
			Engine.Step();
		}
		Assert.Equal(new[] { "load levelSelection", "load StageSelection", "load MainMenu", "quit" }, Engine.log);
	}

	[Fact]
	public void LevelButtonsReadTheirNumberAndSelectLevelsAndStages()
	{
		Engine.Reset();
		Load("StageSelection");
		buttons.SelectStage(1);
		Engine.Step();
		var level = new GameObject("5");
		level.AddComponent<Button>();
		// The object is active, so AddComponent wakes the script at once and the level number is
		// read from the name "5" before any Step.
		var button = level.AddComponent<BtnController>();
		Assert.Equal(5, typeof(BtnController).GetField("levelNumber", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button));
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("Level Number"), PlayerPrefs.GetInt("Level Next")));
		buttons.LevelSetting(4);
		Engine.Step();
		buttons.LevelSelect(2);
		Engine.Step();
		// LevelSetting(4) loaded LoadingScene 4 and LevelSelect(2) loaded Loading Desert, saving
		// these two values.
		Assert.Equal((4, 2), (PlayerPrefs.GetInt("Level Number"), PlayerPrefs.GetInt("Level No")));
		Load("StageSelection");
		buttons.SelectStage(2);
		Engine.Step();
		Assert.Equal(new[] { "load StageSelection", "load levelSelection", "load LoadingScene 4", "load Loading Desert", "load StageSelection", "load SelectLevel" }, Engine.log);
	}

	[Fact]
	public void ButtonRulesClickSilentWithSoundOffAndLevelButtonNamedByNumber()
	{
		Engine.Reset();
		Load("SelectLevel");
		PlayerPrefs.SetInt("Sound", 0);
		buttons.Click();
		Assert.Equal(new[] { "load SelectLevel" }, Engine.log);
		var back = new GameObject("Back");
		back.AddComponent<Button>();
		// Awake and OnEnable run inside AddComponent, and Call passes exceptions through
		// unwrapped, so failing to read "Back" as a number surfaces here as FormatException.
		Assert.Throws<FormatException>(() => back.AddComponent<BtnController>());
	}

	[Fact]
	public void DamageAtZeroHpStillAppliesAndBelowZeroIsSkipped()
	{
		Engine.Reset();
		new GameObject("Player") { tag = "Player" }.AddComponent<PlayerHealthGreen>();
		var damage = new GameObject("Tank").AddComponent<DamageManager>();
		damage.HitSound = new AudioClip[0];
		// At HP 0 the first 5 damage still lands, giving -5; at -5 the second is skipped, so both
		// values stay at -5.
		damage.HP = 0;
		damage.ApplyDamage(5, null);
		damage.ApplyDamage(5, null);
		Assert.Equal((-5, -5), (damage.HP, PlayerHealthGreen.myHealth));
	}

	[Fact]
	public void GameGuiParentsThePlayerTurnsOnTheControlAndDrawsTheCrosshair()
	{
		Engine.Reset();
		var soldier = new GameObject("PlayerSolider");
		var gui = new GameObject("GUI").AddComponent<GameGUI>();
		gui.parentOfGreenSoldier = new GameObject("Green Parent");
		gui.greenControl = new GameObject("Green Control");
		gui.greenControl.SetActive(false);
		gui.crossHair = new Texture { name = "crosshair" };
		Engine.Step();
		Assert.Same(gui.parentOfGreenSoldier.transform, soldier.transform.parent);
		Assert.True(gui.greenControl.activeSelf);
		// At 1280 by 720 the crosshair rect is at x 608 and y 327.6 and is 72 square, and it is
		// the only thing drawn.
		Assert.Equal((new Rect(Screen.width * 0.475f, Screen.height * 0.455f, Screen.height * 0.1f, Screen.height * 0.1f), "crosshair"), Engine.screen.Single());
	}
}
