using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Part1Tests
{
	[Fact]
	public void FireTakesFiveHealthAFrameWithinReach()
	{
		Engine.Reset();
		var player = new GameObject("Third Person Control (Green)");
		player.AddComponent<PlayerHealthGreen>();
		var fire = new GameObject("Fire").AddComponent<HealthDownFire>();
		fire.player = player;
		fire.transform.position = new Vector3(1.5f, 0, 0);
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
	public void HideMeCullsWithinTwentyUnitsOfTheGreenPlayer()
	{
		Engine.Reset();
		new GameObject("Third Person Control (Green)");
		new GameObject("Third Person Control (Brown)").transform.position = new Vector3(100, 0, 0);
		var crate = new GameObject("Crate");
		var view = crate.AddComponent<Renderer>();
		crate.AddComponent<HideMe>();
		crate.transform.position = new Vector3(10, 0, 0);
		view.isVisible = true;
		view.enabled = false;
		Engine.Step();
		Assert.True(view.enabled);
		view.isVisible = false;
		view.enabled = true;
		Engine.Step();
		Assert.False(view.enabled);
		crate.transform.position = new Vector3(-50, 0, 0);
		view.enabled = true;
		Engine.Step();
		Assert.True(view.enabled);
	}

	[Fact]
	public void MainMenuQuitDialogHelpChoicesAndLinks()
	{
		Engine.Reset();
		var menu = new GameObject("MainMenu Music").AddComponent<MainMenu>();
		menu.mainMenuPanel = new GameObject("Main");
		menu.QuitDialoguePanel = new GameObject("Quit");
		menu.optionsPanel = new GameObject("Options");
		menu.QuitDialoguePanel.SetActive(false);
		menu.optionsPanel.SetActive(false);
		menu.helpScreen = new Texture { name = "help" };
		Engine.Step();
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
		menu.LoadMyResources();
		Assert.Equal("more_apps_btn", menu.texApp.name);
		menu.loadingStart();
		menu.MoreApps();
		menu.Quit();
		menu.ExitApp();
		Assert.Equal(new[] { "activity indicator Large", "url https://play.google.com/store/apps/developer?id=Sample+Games", "quit", "quit" }, Engine.log);
	}
}
