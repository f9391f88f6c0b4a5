/*
 * Moves an enemy between randomly picked waypoints with a NavMeshAgent. SelectFirstDest picks a
 * waypoint and sets getInDestSelection. Update runs toward that waypoint; within 5 units it stops,
 * loops a random idle clip and schedules the next pick after a random delay.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPatrolAI : MonoBehaviour
{
	public Transform[] AllDestinations;
	public NavMeshAgent navAgent;
	public Transform currentDest;
	public bool getInDestSelection;
	public AnimationClip[] StaticAnimations;
	public AnimationClip runAnim;
	public int patrolPointLeastDelay;
	public int patrolPointMostDelay;
	public static bool playerDead;
	public float patrolspeed = 1.5f;
	public static int myHealth;
	public virtual void Start()
	{
		EnemyPatrolAI.playerDead = false;
		EnemyPatrolAI.myHealth = 3;
		base.Invoke("SelectFirstDest", 0);
		this.navAgent.speed = this.patrolspeed;
	}
	public virtual void Update()
	{
		// The flag makes this branch run once per arrival; without it the next pick would be
		// rescheduled on every frame spent near the waypoint.
		if (Vector3.Distance(this.transform.position, this.currentDest.position) < 5 && this.getInDestSelection)
		{
			this.getInDestSelection = false;
			base.Invoke("SelectFirstDest", UnityEngine.Random.Range(this.patrolPointLeastDelay, this.patrolPointMostDelay));
			// Integer Range excludes its upper bound, so this yields 0 or 1 and StaticAnimations
			// needs at least two clips; the same index becomes the clip's layer.
			int RandomStatic = UnityEngine.Random.Range(0, 2);
			this.navAgent.Stop(true);
			this.animation.Stop(this.runAnim.name);
			this.animation[this.StaticAnimations[RandomStatic].name].layer = RandomStatic;
			this.animation[this.StaticAnimations[RandomStatic].name].wrapMode = WrapMode.Loop;
			this.animation.Play(this.StaticAnimations[RandomStatic].name, PlayMode.StopAll);
		}
		else if (Vector3.Distance(this.transform.position, this.currentDest.position) > 5)
		{
			this.navAgent.Resume();
			this.navAgent.speed = this.patrolspeed;
			this.navAgent.destination = this.currentDest.position;
			this.animation.Play(this.runAnim.name, PlayMode.StopAll);
		}
	}
	public virtual void SelectFirstDest()
	{
		this.currentDest = this.AllDestinations[UnityEngine.Random.Range(0, this.AllDestinations.Length)];
		this.getInDestSelection = true;
	}
}
