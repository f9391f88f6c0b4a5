using System;
using UnityEngine;

[Serializable]
public class LevelLoad : MonoBehaviour
{
	/// <summary>
	/// The level index that GameControllerNew.NxtLevevl advances and saves as SelectLevel.
	/// </summary>
	public static int selectedLevel;
	public GameObject[] levels;
	public virtual void Start()
	{
		// Only the saved level stays active when the scene loads.
		LevelLoad.selectedLevel = PlayerPrefs.GetInt("SelectLevel");
		for (int i = 0; i < this.levels.Length; i++)
		{
			this.levels[i].SetActive(i == LevelLoad.selectedLevel);
		}
	}
}
