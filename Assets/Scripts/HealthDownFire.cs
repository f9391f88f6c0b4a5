/*
 * Takes 5 from PlayerHealthGreen.myHealth on every frame the player is within 1.7 units, so the
 * loss depends on frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthDownFire : MonoBehaviour
{
	public GameObject player;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (Vector3.Distance(this.player.transform.position, this.transform.position) < 1.7f)
		{
			PlayerHealthGreen.myHealth -= 5;
		}
	}
}
