using System;
using UnityEngine;

[Serializable]
public class PlayerHealthGreen : MonoBehaviour
{
	/// <summary>
	/// Static, read by the HUD bar, whose full scale is 1000.
	/// </summary>
	public static int myHealth;
	public virtual void Start()
	{
		PlayerHealthGreen.myHealth = 1000;
	}
	public virtual void Update()
	{
		if (PlayerHealthGreen.myHealth <= 0 && !GameControllerNew.heroDied)
		{
			GameControllerNew.heroDied = true;
			// The game is over once the slow-motion death has played.
			base.Invoke("GameOver", 2);
		}
	}
	public virtual void GameOver()
	{
		GameControllerNew.isGameOver = true;
	}
	public virtual void PlayerHealath(float health)
	{
		PlayerHealthGreen.myHealth = (int)health;
	}
}
