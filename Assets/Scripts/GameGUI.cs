using UnityEngine;

public class GameGUI : MonoBehaviour
{
	public Texture crossHair;
	public GameObject greenControl;
	public GameObject parentOfGreenSoldier;
	public GameObject fader;

	// Used for initialization
	void Start (){
		GameObject player = GameObject.Find("PlayerSolider");
		player.transform.parent = parentOfGreenSoldier.transform;
		greenControl.SetActive(true);
	}
	
	// Update is called once per frame
	void Update (){
	}

	/*draws the cross hair
	 */ 
	void OnGUI(){
		// Both sides use screen height, keeping it square; 1920x1080 gives a 108-pixel box at
		// (912, 491.4).
		GUI.DrawTexture (new Rect (Screen.width * 0.475f, Screen.height * 0.455f, Screen.height * 0.1f, Screen.height * 0.1f), crossHair);
	}


	private void HideEmptyController(){
	}
}
