/*
 * Drives the menu and in-game UI buttons across several scenes. Awake seeds default progress
 * values in PlayerPrefs and reads a level number from the button's object name. Start restores the
 * music and sound toggles on the main menu, and Update maps Escape to back navigation or quit.
 * ButtonControls picks its action from the button name and from whichever menu object currently
 * exists; overlays are opened and closed through LoadMenu and UnLoadMenu messages to "Menu
 * Manager". Pointer events, weapon switching and level or stage choice are handled by small public
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BtnController : MonoBehaviour {
	
	public Toggle btnMusic;
	public Toggle btnSound;
	public AudioClip btnClick;

	public bool IsFire;
	public bool IsSwitch = true;

	public Text LevelWarning;
	
	private Button LevelButton;
	private Button Level;
	private int levelNumber;
	private int levelno;

	void Awake(){		
		// GetInt returns 0 for a missing key, so 0 means unset here and is replaced by a default;
		// a stored 0 can therefore never persist for these four keys.
		if(PlayerPrefs.GetInt ("Level Number")== 0)
			PlayerPrefs.SetInt ("Level Number", 1);
		if(PlayerPrefs.GetInt ("Level No")== 0)
			PlayerPrefs.SetInt ("Level No", 1);
		if(PlayerPrefs.GetInt ("Level Next")== 0)
			PlayerPrefs.SetInt ("Level Next", 2);
		if(PlayerPrefs.GetInt ("Level Complete")== 0)
			PlayerPrefs.SetInt ("Level Complete", 2);

		// Button Setting
		if(Application.loadedLevelName == "SelectLevel"){

			// The button's GameObject name must be an integer string such as "3", because
			// int.Parse throws on any other name.
			if(gameObject.GetComponent<Button>()) {
				Level = GetComponent<Button>();
				levelno = int.Parse(Level.name);
			}
		}

		// Level Button setting
		if(Application.loadedLevelName == "levelSelection"){

			if(gameObject.GetComponent<Button>()) {
				LevelButton = GetComponent<Button>();
				levelNumber = int.Parse(LevelButton.name);
			}
		}
	}
	
	void Start () {
		if(Application.loadedLevelName == "MainMenu"){

			// Music is left unchanged for stored values other than 0 or 1, while Sound below turns
			// off for any value but 1.
			if(PlayerPrefs.GetInt ("Music") == 1)
				btnMusic.isOn = true;
			else if(PlayerPrefs.GetInt ("Music") == 0)
				btnMusic.isOn = false;

			if(PlayerPrefs.GetInt ("Sound") == 1)
				btnSound.isOn = true;
			else
				btnSound.isOn = false;
		}
	}

	void Update(){

		if (Application.loadedLevelName == "MainMenu") {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit ();
			}
		} else if (Application.loadedLevelName == "levelSelection" || Application.loadedLevelName == "SelectLevel") {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.LoadLevel ("StageSelection");
			}
		} else if (Application.loadedLevelName == "StageSelection") {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.LoadLevel ("MainMenu");
			}
		}

	}
	
	public void ButtonControls(string ButtonName){

		//Pause Menu actions and their respective operation
		if(GameObject.Find ("PauseMenu")){

			if(ButtonName == "Resume"){
				Click();
				// Each UnLoadMenu index matches its branch: 2 with PauseMenu here, 3 with GameOver
				// and 4 with LevelComplete below.
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 2);
				// Time.timeScale is global and survives scene loads, so it must be reset to 1
				// before leaving a frozen pause.
				Time.timeScale = 1;
			}

			else if(ButtonName == "Retry"){
				Click();
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 2);
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
			}
			
			else if(ButtonName == "Menu"){
				Click();
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 2);
				Time.timeScale = 1;
				Application.LoadLevel (0);
			}	
		}
		
		//Game Over Menu actions and their respective operation
		else if(GameObject.Find ("GameOver")){
			if(ButtonName == "Retry"){
				Click();
				Time.timeScale = 1;
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 3);
				Application.LoadLevel (Application.loadedLevel);
			}
			
			else if(ButtonName == "Menu"){
				Click();
				Time.timeScale = 1;
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 3);
				Application.LoadLevel (0);
			}
		}
		
		//Level Complete Menu actions and their respective operation
		else if(GameObject.Find ("LevelComplete")){
			if(ButtonName == "Next"){
				Click();
				Time.timeScale = 1;
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 4);
				// Next reloads the current scene by name; in any scene other than these two,
				// nothing is loaded after the menu closes.
				if(Application.loadedLevelName == "GamePlay")
					Application.LoadLevel ("GamePlay");
				else if(Application.loadedLevelName == "JungleScene")
					Application.LoadLevel ("JungleScene");
			}

			else if(ButtonName == "Retry"){
				Click();
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 4);
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
			}

			
			else if(ButtonName == "Menu"){
				Click();
				GameObject.Find ("Menu Manager").SendMessage("UnLoadMenu", 4);
				Time.timeScale = 1;
				Application.LoadLevel (0);
			}
		}
		
		//Main Menu actions and their respective operation
		else if(GameObject.Find ("MainMenu")){
			if(ButtonName == "Play"){
				Click();
				Application.LoadLevel ("StageSelection");
			}
			
			else if(ButtonName == "Rate")
			{
				Click();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}
			
			//to know about more games of the game developer.
			else if(ButtonName == "More"){
				Click();
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
			}
		}
		
		else if(ButtonName == "btnPause"){

			// Creates an empty object of that name when none is found.
			if(!GameObject.Find ("HeyzapAds"))
				new GameObject ("HeyzapAds");

			Click();
			// Stops the pause menu from opening on top of another overlay; the click sound has
			// already played.
			if(GameObject.Find ("PauseMenu") || GameObject.Find ("GameOver") || GameObject.Find ("LevelComplete"))
				return;
			else{
				GameObject.Find ("Menu Manager").SendMessage("LoadMenu", 2);
				// Freezes time-based updates until a button resets the scale to 1.
				Time.timeScale = 0;
			}
		}
	}
	
	public void ToggleMusic(){

		if(btnMusic.isOn){

			PlayerPrefs.SetInt("Music", 1);
			// This requires an object named "MainMenu Music" in the scene; otherwise Find returns
			// null and the call throws.
			GameObject.Find ("MainMenu Music").SendMessage("MusicOn");
		}
		else{

			PlayerPrefs.SetInt("Music", 0);
			GameObject.Find ("MainMenu Music").SendMessage("MusicOff");
		}
	}

	public void ToggleSound(){

		if(btnSound.isOn)
			PlayerPrefs.SetInt("Sound", 1);
		else
			PlayerPrefs.SetInt("Sound", 0);
	}

	public void Click(){		
			
		// The sound preference is read on every click, so toggling sound takes effect at once; a
		// component with an AudioSource is required.
		if(PlayerPrefs.GetInt ("Sound") == 1)
			audio.PlayOneShot(btnClick);
		else if(PlayerPrefs.GetInt ("Sound") == 0)
			return;
	}

	public void OnPointerDown(BaseEventData eventData)
	{
		// IsFire stays true only while the pointer is held down on this element.
		IsFire = true;
	}
	public void OnPointerUp(BaseEventData eventData)
	{
		IsFire = false;
	}

	public void SelectWeapon(){

		// Alternates the weapon on each call: the first call sends 2, because IsSwitch starts
		// true, and the next sends 1.
		if (IsSwitch) {
			GameObject.Find ("Weapons").SendMessage ("SetActiveWeapon", 2);
			IsSwitch = false;
				} else {
			GameObject.Find ("Weapons").SendMessage ("SetActiveWeapon", 1);
			IsSwitch = true;
		}
	}

	public void LevelSetting(int Level){
		// The chosen level is saved before the load, so the next scene can read it from
		// PlayerPrefs.
		PlayerPrefs.SetInt ("Level Number", Level);
			Application.LoadLevel ("LoadingScene 4");

	}

	public void LevelSelect(int LevelNo){

		PlayerPrefs.SetInt ("Level No", LevelNo);
		Application.LoadLevel ("Loading Desert");

	}

	//Select the level stage in seceral ways. 
	public void SelectStage(int num){

		if(Application.loadedLevelName == "StageSelection"){

			// num 1 opens levelSelection and any other value opens SelectLevel; outside
			// StageSelection the call does nothing.
			if(num == 1){
				Application.LoadLevel ("levelSelection");	
			}
			
			else 
				Application.LoadLevel ("SelectLevel");

		}
	}

	

}
