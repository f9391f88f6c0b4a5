using UnityEngine;

public class WeaponManager : MonoBehaviour {

	public GameObject[] weapons;

	// Weapons are numbered from 1; only the chosen one stays active.
	void SetActiveWeapon(int number){
		for(int i = 0; i < weapons.Length; i++)
			weapons[i].SetActive(i == number - 1);
	}
}
