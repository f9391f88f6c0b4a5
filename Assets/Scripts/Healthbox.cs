/*
 * Pickup that, when forGreenSoldier is set and greenPlayer comes within 2 units, sets
 * PlayerHealthGreen.myHealth to 850 instead of adding to it, then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Healthbox : MonoBehaviour
{
	public bool forGreenSoldier;
	public Transform greenPlayer;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (this.forGreenSoldier)
		{
			if (Vector3.Distance(this.greenPlayer.position, this.transform.position) < 2)
			{
				PlayerHealthGreen.myHealth = 850;
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}
}
