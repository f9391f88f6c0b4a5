/*
 * Main menu: Start resets timeScale and forces the "MusicOn" and "SoundOn" prefs to "True". The
 * sound and music handlers write and save those prefs and mirror them in music. In Update, Escape
 * swaps between the main menu panel and the quit dialogue, and OnGUI covers the screen with the
 * help image while isHelp is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	private Texture playBtn;
	public Texture musicOnText;
	public Texture musicOffText;
	public Texture texShare;
	public Texture texApp;
	public Texture texSoundOn;
	public Texture texSoundOff;
	public Texture texTitle;
	public Texture texQuit;
	public Texture texTryMe;
	public Texture texDialogue;
	public Texture texCancel;
	public Texture texHelp;
	public Texture menu_bg;
	public Texture setting_bg;
	public Texture BG;
	public GUISkin mySkin;
	public GameObject soundOffBtn;
	public GameObject soundOnBtn;
	private bool isQuit;
	private bool istexTryMe = true;
	public bool isSetting;
	public bool isHelp;
	public AudioClip buttonClick;
	public GameObject QuitDialogue;
	public GameObject MenuButtons;
	public Texture helpScreen;
	public bool music = true;
	public GameObject QuitDialoguePanel;
	public GameObject mainMenuPanel;
	public GameObject optionsPanel;
	public virtual void Start()
	{
		Time.timeScale = 1;
		// These overwrite any stored value, so an off setting from an earlier session is set back
		// to on each time the menu starts; no Save follows here.
		PlayerPrefs.SetString("MusicOn", "True");
		PlayerPrefs.SetString("SoundOn", "True");
		base.Invoke("CallAds", 2f);
	}
	public virtual void CallAds()
	{
	}
	public virtual void Share()
	{
	}
	public virtual void loadingStart()
	{
		base.StartCoroutine(this.Load());
	}
	public virtual void SoundOn()
	{
		MonoBehaviour.print("Inside Sound On");
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.Save();
		// The sound and music handlers share this one flag, so it reflects whichever was toggled
		// last.
		this.music = true;
	}
	public virtual void SoundOff()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		PlayerPrefs.Save();
		MonoBehaviour.print("Inside Sound Off");
		this.music = false;
	}
	public virtual void MusicOff()
	{
		MonoBehaviour.print("Inside MusicOff");
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.Save();
		this.music = false;
	}
	public virtual void MusicOn()
	{
		MonoBehaviour.print("Inside MusicOn");
		PlayerPrefs.SetString("MusicOn", "True");
		PlayerPrefs.Save();
		this.music = true;
	}
	/// <summary>
	/// Same effect as ExitApp; Application.Quit does nothing in the editor.
	/// </summary>
	public virtual void Quit()
	{
		Application.Quit();
	}
	public virtual void NotQuit()
	{
		this.isQuit = false;
	}
	public virtual void HelpClicked()
	{
		this.isHelp = true;
	}
	public virtual void ExitApp()
	{
		Application.Quit();
		MonoBehaviour.print("Quitting app");
	}
	public virtual void MoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");
	}
	public virtual void Update()
	{
		// Escape is ignored while help or the options panel is showing.
		if (Input.GetKeyDown(KeyCode.Escape) && !this.isHelp && !this.optionsPanel.activeInHierarchy)
		{
			// From the main menu Escape opens the quit dialogue, and from the quit dialogue it
			// goes back; on any other panel isQuit keeps its value and the panels below are set
			// from it.
			if (this.mainMenuPanel.activeInHierarchy)
			{
				this.isQuit = true;
			}
			else
			{
				if (this.QuitDialoguePanel.activeInHierarchy)
				{
					this.isQuit = false;
				}
			}
			if (this.isQuit)
			{
				this.mainMenuPanel.SetActive(false);
				this.QuitDialoguePanel.SetActive(true);
			}
			if (!this.isQuit)
			{
				this.QuitDialoguePanel.SetActive(false);
				this.mainMenuPanel.SetActive(true);
			}
		}
		if (this.isQuit)
		{
		}
		else
		{
			if (!this.isQuit)
			{
				this.NotQuit();
			}
		}
	}
	public virtual void OnGUI()
	{
		if (this.isHelp)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.helpScreen);
			// anyKeyDown includes mouse buttons. Escape is excluded here and Update also ignores
			// it during help, so help closes only on another key or click.
			if (Input.anyKeyDown && !Input.GetKey(KeyCode.Escape))
			{
				this.isHelp = false;
			}
		}
	}
	/// <summary>
	/// Resources.Load looks up assets by name under a Resources folder and returns null when none
	/// matches, leaving that field null.
	/// </summary>
	public virtual void LoadMyResources()
	{
		this.playBtn = (Texture)Resources.Load("Play", typeof(Texture));
		this.musicOnText = (Texture)Resources.Load("Music_On_Btn", typeof(Texture));
		this.musicOffText = (Texture)Resources.Load("Music_Off_Btn", typeof(Texture));
		this.texShare = (Texture)Resources.Load("Share_Btn", typeof(Texture));
		this.texApp = (Texture)Resources.Load("more_apps_btn", typeof(Texture));
		this.texSoundOn = (Texture)Resources.Load("Sound_On_Btn", typeof(Texture));
		this.texSoundOff = (Texture)Resources.Load("Sound_Off_Btn", typeof(Texture));
		this.texTryMe = (Texture)Resources.Load("texTryMe", typeof(Texture));
		this.texDialogue = (Texture)Resources.Load("Dialogue", typeof(Texture));
		this.texCancel = (Texture)Resources.Load("cancel", typeof(Texture));
	}
	/// <summary>
	/// Starts the large activity indicator and yields once; nothing here stops the indicator.
	/// </summary>
	public virtual IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}
}
