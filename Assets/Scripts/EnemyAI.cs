using System;
using UnityEngine;

[Serializable]
public class EnemyAI : MonoBehaviour
{
	public Transform target;
	public NavMeshAgent navAgent;
	public float attackSpeed = 4;
	/// <summary>
	/// Beyond PatrolAndAIswitch.ActivationDistance, so the enemy does not flip back and forth at
	/// the edge.
	/// </summary>
	public int giveUpDistance = 40;
	public virtual void Update()
	{
		if (Vector3.Distance(this.target.position, this.transform.position) > this.giveUpDistance)
		{
			PatrolAndAIswitch.startPatrolAgain = true;
		}
		else
		{
			this.navAgent.Resume();
			this.navAgent.speed = this.attackSpeed;
			this.navAgent.destination = this.target.position;
		}
	}
}
