/*
 * Switches an enemy between its EnemyPatrolAI and EnemyAI components. A patrolling enemy turns to
 * EnemyAI when tagetRootObject comes within ActivationDistance, or when a ray cast forward from
 * 0.3 units up first hits a collider tagged Player or PlayerSoldier. The shared static
 * startPatrolAgain is read by each patrolling instance after its own checks and sends it back to
 * patrol. Static enemies only draw the debug ray.
 */
using System;
using UnityEngine;

[Serializable]
public class PatrolAndAIswitch : MonoBehaviour
{
	private Vector3 targetDir;
	public GameObject tagetRootObject;
	public int ActivationDistance = 30;
	public static bool startPatrolAgain;
	public bool isPatrollingEnemy;
	public bool isStaticEnemy;
	public virtual void Start()
	{
		// Clears the shared flag and starts this enemy in patrol mode.
		if (this.isPatrollingEnemy)
		{
			PatrolAndAIswitch.startPatrolAgain = false;
			this.BackToPatrol();
		}
	}
	public virtual void Update()
	{
		if (this.isPatrollingEnemy)
		{
			// Detection clears the shared flag before enabling EnemyAI, so the startPatrolAgain
			// check below cannot undo the switch in the same frame.
			if (Vector3.Distance(this.tagetRootObject.transform.position, this.transform.position) < this.ActivationDistance)
			{
				PatrolAndAIswitch.startPatrolAgain = false;
				this.ActivateMyAI();
			}
			else
			{
				this.targetDir = this.transform.forward;
				RaycastHit h;
				// With no maximum distance the ray is unbounded; only the first collider it hits
				// counts, so any object in between blocks detection.
				if (Physics.Raycast(this.transform.position + new Vector3(0, 0.3f, 0), this.targetDir, out h))
				{
					Vector3 rfwd = h.point - this.transform.position;
					Vector3 r = Vector3.Reflect(rfwd, h.normal);
					Debug.DrawLine(this.transform.position, h.point, Color.red);
					Debug.DrawRay(h.point, r, Color.green);
					if (h.collider.tag == "Player" || h.collider.tag == "PlayerSoldier")
					{
						PatrolAndAIswitch.startPatrolAgain = false;
						this.ActivateMyAI();
					}
				}
			}
			if (PatrolAndAIswitch.startPatrolAgain)
			{
				this.BackToPatrol();
			}
		}
		else
		{
			if (this.isStaticEnemy)
			{
				this.targetDir = this.transform.forward;
				RaycastHit h;
				if (Physics.Raycast(this.transform.position + new Vector3(0, 0.3f, 0), this.targetDir, out h))
				{
					Vector3 rfwd = h.point - this.transform.position;
					Vector3 r = Vector3.Reflect(rfwd, h.normal);
					Debug.DrawLine(this.transform.position, h.point, Color.red);
					Debug.DrawRay(h.point, r, Color.green);
				}
			}
		}
	}
	/// <summary>
	/// Both components are fetched from this GameObject and cast, so the object must carry both
	/// EnemyPatrolAI and EnemyAI.
	/// </summary>
	public virtual void ActivateMyAI()
	{
		((EnemyPatrolAI)this.gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled = false;
		((EnemyAI)this.gameObject.GetComponent(typeof(EnemyAI))).enabled = true;
	}
	public virtual void BackToPatrol()
	{
		((EnemyAI)this.gameObject.GetComponent(typeof(EnemyAI))).enabled = false;
		((EnemyPatrolAI)this.gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled = true;
	}
}
