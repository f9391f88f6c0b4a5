/*
 * Walks an intro character through AllDestinations in order with a NavMeshAgent. Update runs
 * toward currentDest and, within 1 unit, plays StaticAnimations[index]. SelectNextDest then fires
 * after delayTime[index] and either advances to the next point or shows ActiveMenu after the last
 * one. Time slows toward 0.2 while the index is 4 and returns toward 1 at 5.
 */
using System;
using UnityEngine;

[Serializable]
public class IntroAI : MonoBehaviour
{
	public Transform[] AllDestinations;
	public NavMeshAgent navAgent;
	public Transform currentDest;
	public AnimationClip[] StaticAnimations;
	public AnimationClip runAnim;
	public int indexOfDestPoints;
	public bool getInDestSelection = true;
	public float patrolspeed = 5;
	public float[] delayTime;
	public GameObject ActiveMenu;
	public virtual void Start()
	{
		Time.timeScale = 1;
		this.getInDestSelection = true;
		this.indexOfDestPoints = 0;
		this.currentDest = this.AllDestinations[this.indexOfDestPoints];
	}
	public virtual void LoadAgain()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void MenuShow()
	{
		this.ActiveMenu.SetActive(true);
	}
	public virtual void Update()
	{
		if (this.indexOfDestPoints == 4)
		{
			// Lerp steps are deltaTime-sized, e.g. 1 → 0.984 on a 0.02 s frame, and shrink as the
			// scaled deltaTime falls.
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.2f, Time.deltaTime * 1f);
		}
		else
		{
			if (this.indexOfDestPoints == 5)
			{
				Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.deltaTime * 1f);
			}
		}
		if (Vector3.Distance(this.transform.position, this.currentDest.position) < 1 && this.getInDestSelection)
		{
			this.getInDestSelection = false;
			// delayTime and StaticAnimations are indexed like AllDestinations, so each needs at
			// least as many entries.
			base.Invoke("SelectNextDest", this.delayTime[this.indexOfDestPoints]);
			// Only at point 2 does the agent stop, and only there does the clip keep its own wrap
			// mode; every other point loops. Each clip's layer is index + 50, e.g. 52 at point 2.
			if (this.indexOfDestPoints == 2)
			{
				this.navAgent.Stop();
			}
			this.animation[this.StaticAnimations[this.indexOfDestPoints].name].layer = this.indexOfDestPoints + 50;
			if (this.indexOfDestPoints != 2)
			{
				this.animation[this.StaticAnimations[this.indexOfDestPoints].name].wrapMode = WrapMode.Loop;
			}
			this.animation.Play(this.StaticAnimations[this.indexOfDestPoints].name, PlayMode.StopAll);
		}
		else
		{
			if (Vector3.Distance(this.transform.position, this.currentDest.position) > 1)
			{
				this.navAgent.Resume();
				this.navAgent.speed = this.patrolspeed;
				this.navAgent.destination = this.currentDest.position;
				this.animation.Play(this.runAnim.name, PlayMode.StopAll);
			}
		}
	}
	public virtual void SelectNextDest()
	{
		// Advances first, so destination k goes with delayTime[k] and StaticAnimations[k]; after the
		// last destination the menu shows instead.
		this.indexOfDestPoints++;
		if (this.indexOfDestPoints >= this.AllDestinations.Length)
		{
			this.MenuShow();
			return;
		}
		this.currentDest = this.AllDestinations[this.indexOfDestPoints];
		this.getInDestSelection = true;
	}
}
