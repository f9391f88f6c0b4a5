/*
 * Runs a level's HUD, pause, death and end-of-level flow around static flags that Start resets:
 * score, isPause, heroDied, isGameOver, missionCompleted and blinkSwitchPlayer. Update reacts to
 * those flags by hiding controls, slowing or stopping Time.timeScale and opening menus. OnGUI
 * draws the score, the health bar, the crosshair and the zoom button. TogglePause, NxtLevevl,
 * Restart and MenuClicked change the time scale and load scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameControllerNew : MonoBehaviour
{
	public static int score;
	public static bool blinkSwitchPlayer;
	public bool startBlink = true;
	public bool blinkHandlerbool = true;
	public Texture crossHair;
	public GameObject zoomTexGO;
	public GameObject greenControl;
	public GameObject parentOfGreenSoldier;
	public GameObject fader;
	public static bool isPause;
	public static bool isGameOver;
	public static bool heroDied;
	public GameObject greenSoldier;
	public GameObject pauseButton;
	public GameObject pauseMenu;
	public GameObject Joystick;
	public GameObject JoystickBG;
	public GameObject TouchPad;
	public GameObject gameOverMenu;
	public static bool missionCompleted;
	public GameObject missionCompletedMenu;
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;
	public Texture clockBGGreen;
	public Texture clockFGGreen;
	public Texture clockFGBrown;
	public float currentHealthGreen;
	public GUISkin mySkin;
	public Texture scoreTex;
	public Texture zoomBtnTex;
	public GameObject fireButtonGrGO;
	public bool isGamePauseAdsShow = true;
	public bool isGameOverAds;
	public GameObject PausedPanel;
	public GameObject losePanel;
	public GameObject PausedBtn;
	public virtual void Start()
	{
		this.isGameOverAds = true;
		GameControllerNew.heroDied = false;
		GameControllerNew.missionCompleted = false;
		Time.timeScale = 1;
		GameControllerNew.isGameOver = false;
		GameControllerNew.isPause = false;
		GameControllerNew.score = 0;
		GameControllerNew.blinkSwitchPlayer = false;
		// The bar metrics scale with Screen.height; at 1080 px they are width 378, height 43, x
		// 216 and y 43.
		this.btnHealthWidth = (int)(Screen.height * 0.35f);
		this.btnHealthHeight = (int)(Screen.height * 0.04f);
		this.btnHealthX = (int)(Screen.height * 0.2f);
		this.btnHealthY = (int)(Screen.height * 0.04f);
		// customStyles[1] is the score label style used in OnGUI, so the skin needs at least two
		// custom styles; its font size tracks screen width, e.g. 64 at 1920 px.
		this.mySkin.customStyles[1].fontSize = Screen.width / 30;
	}
	public virtual void ShowMissionCompleteDialogue()
	{
		this.missionCompletedMenu.SetActive(true);
		base.Invoke("StopTime", Time.deltaTime * 30);
	}
	public virtual void Update()
	{
		if (GameControllerNew.missionCompleted)
		{
			// Invoke is called again on every frame the flag stays set, so calls pile up; each one
			// opens the menu and queues StopTime, 15 seconds of scaled time after its own frame.
			base.Invoke("ShowMissionCompleteDialogue", 15);
		}
		if (GameControllerNew.heroDied)
		{
			this.zoomTexGO.SetActive(false);
			this.Joystick.SetActive(!GameControllerNew.heroDied);
			this.TouchPad.SetActive(!GameControllerNew.heroDied);
			this.JoystickBG.SetActive(!GameControllerNew.heroDied);
			this.pauseButton.SetActive(!GameControllerNew.heroDied);
			this.fireButtonGrGO.SetActive(!GameControllerNew.heroDied);
			// Each frame moves timeScale a fraction deltaTime × 4 toward 0.3, e.g. 1 → 0.944 on a
			// 0.02 s frame. Because deltaTime is itself scaled, the steps shrink as the slowdown
			// deepens.
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.3f, Time.deltaTime * 4);
		}
		if (GameControllerNew.isGameOver)
		{
			// isGameOverAds lets the lose panel open and the pause button hide only once per level
			// load; Start sets it true again.
			if (this.isGameOverAds)
			{
				this.isGameOverAds = false;
				this.losePanel.SetActive(true);
				this.PausedBtn.SetActive(false);
			}
			base.Invoke("StopTime", Time.deltaTime * 30);
			Time.timeScale = 1;
			this.gameOverMenu.SetActive(true);
		}
		// GetKeyUp fires once per release, so one Escape press toggles pause once; it is ignored
		// after death or mission completion.
		if (Input.GetKeyUp(KeyCode.Escape) && !GameControllerNew.heroDied && !GameControllerNew.missionCompleted)
		{
			this.TogglePause();
		}
	}
	public virtual void NxtLevevl()
	{
		// selectedLevel advances by one and is held at 7. The chain below unlocks the key one
		// above the new value, e.g. 2 → 3 sets "Level4". The method then saves SelectLevel and
		// reloads the current scene.
		if (LevelLoad.selectedLevel < 7)
		{
			LevelLoad.selectedLevel = LevelLoad.selectedLevel + 1;
		}
		else
		{
			LevelLoad.selectedLevel = 7;
		}
		if (LevelLoad.selectedLevel == 1)
		{
			PlayerPrefs.SetInt("Level2", 1);
		}
		else if (LevelLoad.selectedLevel == 2)
		{
			PlayerPrefs.SetInt("Level3", 1);
		}
		else if (LevelLoad.selectedLevel == 3)
		{
			PlayerPrefs.SetInt("Level4", 1);
		}
		else if (LevelLoad.selectedLevel == 4)
		{
			PlayerPrefs.SetInt("Level5", 1);
		}
		else if (LevelLoad.selectedLevel == 5)
		{
			PlayerPrefs.SetInt("Level6", 1);
		}
		else if (LevelLoad.selectedLevel == 6)
		{
			PlayerPrefs.SetInt("Level7", 1);
		}
		else if (LevelLoad.selectedLevel == 7)
		{
			PlayerPrefs.SetInt("Level8", 1);
		}
		PlayerPrefs.SetInt("SelectLevel", LevelLoad.selectedLevel);
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void OnGUI()
	{
		if (!GameControllerNew.isPause && !GameControllerNew.heroDied && !GameControllerNew.missionCompleted)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.45f, Screen.height * 0.01f, Screen.height * 0.15f * 2.86f, Screen.height * 0.15f), this.scoreTex);
			GUI.Label(new Rect(Screen.width * 0.62f, Screen.height * 0.06f, Screen.width * 0.3f, Screen.height * 0.3f), string.Empty + GameControllerNew.score, this.mySkin.customStyles[1]);
			float scal;
			// A myHealth of 999 leaves currentHealthGreen at its last value; otherwise it follows
			// myHealth. The width is health / 1000 × btnHealthWidth / 1.23, e.g. 850 at 1080 px
			// gives 0.85 × 378 / 1.23 ≈ 261 px.
			if (PlayerHealthGreen.myHealth == 999)
			{
				scal = (this.currentHealthGreen / 1000) * this.btnHealthWidth / 1.23f;
			}
			else
			{
				this.currentHealthGreen = PlayerHealthGreen.myHealth;
				scal = (this.currentHealthGreen / 1000) * this.btnHealthWidth / 1.23f;
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.025f, Screen.height * 0.035f, Screen.height * 0.115f * 3.73f, Screen.height * 0.115f), this.clockBGGreen);
			GUI.DrawTexture(new Rect(Screen.height * 0.167f, this.btnHealthY + this.btnHealthY * 2.2f, scal, this.btnHealthHeight - this.btnHealthHeight * 1.4f), this.clockFGGreen);
		}
		// The && chain draws the zoom button only during play and toggles zoom only if the object
		// named "Third Person Control (Green)" exists. GameObject.Find searches by name on each
		// GUI event.
		if (!GameControllerNew.isPause && !GameControllerNew.heroDied && !GameControllerNew.missionCompleted && GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.5f, Screen.height * 0.17f, Screen.height * 0.17f), this.zoomBtnTex, this.mySkin.customStyles[0]) && GameObject.Find("Third Person Control (Green)"))
		{
			FireButton.isZoomGreen = !FireButton.isZoomGreen;
		}
		if (GameObject.Find("Third Person Control (Green)"))
		{
			if (!GameControllerNew.isPause && !GameControllerNew.heroDied && !GameControllerNew.missionCompleted)
			{
				if (!FireButton.isZoomGreen)
				{
					this.zoomTexGO.SetActive(false);
					GUI.DrawTexture(new Rect(Screen.width * 0.475f, Screen.height * 0.455f, Screen.height * 0.1f, Screen.height * 0.1f), this.crossHair);
				}
				else
				{
					// OnGUI runs once per GUI event, often several times a frame, so this lerp
					// toward a 20° field of view takes one step per event rather than per frame.
					Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 20f, Time.deltaTime * 2);
					this.zoomTexGO.SetActive(true);
					if (!GameControllerNew.isPause && !GameControllerNew.heroDied && !GameControllerNew.missionCompleted && GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.5f, Screen.height * 0.17f, Screen.height * 0.17f), this.zoomBtnTex, this.mySkin.customStyles[0]))
					{
						FireButton.isZoomGreen = !FireButton.isZoomGreen;
					}
				}
			}
		}
		if (GameControllerNew.blinkSwitchPlayer)
		{
			if (!GameControllerNew.isPause && !GameControllerNew.heroDied && !GameControllerNew.missionCompleted)
			{
				// BlinkHandler is queued 1.5 s out on every GUI event while blinking is on;
				// blinkHandlerbool lets startBlink flip at most once per second of scaled time.
				base.Invoke("BlinkHandler", 1.5f);
			}
		}
	}
	public virtual void ActiveZoomTex()
	{
		this.zoomTexGO.SetActive(true);
	}
	public virtual void BlinkHandler()
	{
		if (this.blinkHandlerbool)
		{
			this.startBlink = !this.startBlink;
			this.blinkHandlerbool = false;
			base.Invoke("blinkHandlerboolTrue", 1f);
		}
	}
	public virtual void blinkHandlerboolTrue()
	{
		this.blinkHandlerbool = true;
	}
	public virtual void StopTime()
	{
		Time.timeScale = 0;
	}
	public virtual void TogglePause()
	{
		GameControllerNew.isPause = !GameControllerNew.isPause;
		if (GameControllerNew.isPause)
		{
			this.PausedPanel.SetActive(true);
			this.PausedBtn.SetActive(false);
			this.isGamePauseAdsShow = false;
			// StopTime runs after about ten frames of scaled time, not at once; resuming in the
			// else branch sets timeScale to 1 immediately.
			base.Invoke("StopTime", Time.deltaTime * 10);
			this.pauseMenu.SetActive(GameControllerNew.isPause);
			this.Joystick.SetActive(!GameControllerNew.isPause);
			this.JoystickBG.SetActive(!GameControllerNew.isPause);
			this.TouchPad.SetActive(!GameControllerNew.isPause);
			this.fireButtonGrGO.SetActive(!GameControllerNew.isPause);
		}
		else
		{
			Time.timeScale = 1;
			this.PausedPanel.SetActive(false);
			this.PausedBtn.SetActive(true);
			this.isGamePauseAdsShow = true;
			this.pauseMenu.SetActive(GameControllerNew.isPause);
			this.Joystick.SetActive(!GameControllerNew.isPause);
			this.TouchPad.SetActive(!GameControllerNew.isPause);
			this.JoystickBG.SetActive(!GameControllerNew.isPause);
			this.fireButtonGrGO.SetActive(!GameControllerNew.isPause);
		}
		this.pauseButton.SetActive(!GameControllerNew.isPause);
	}
	public virtual void Restart()
	{
		GameControllerNew.isGameOver = false;
		Time.timeScale = 1;
		// Load only starts the large activity indicator and never stops it; LoadLevel runs right
		// away in the same call.
		base.StartCoroutine(this.Load());
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void MenuClicked()
	{
		Time.timeScale = 1;
		base.StartCoroutine(this.Load());
		Application.LoadLevel(0);
	}
	public virtual IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}
}
