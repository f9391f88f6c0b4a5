using UnityEngine;

public class MenuManager : MonoBehaviour {

	// Indexed as BtnController sends them: 2 PauseMenu, 3 GameOver, 4 LevelComplete.
	public GameObject[] menus;

	void LoadMenu(int index){
		menus[index].SetActive(true);
	}

	void UnLoadMenu(int index){
		menus[index].SetActive(false);
	}
}
