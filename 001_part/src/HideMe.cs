using System;
using UnityEngine;

[Serializable]
public class HideMe : MonoBehaviour
{
	private GameObject TPC_Green;
	private GameObject TPC_Brown;
	public virtual void Start()
	{
		// The names are swapped: the field called Green holds the Brown control object.
		this.TPC_Green = GameObject.Find("Third Person Control (Brown)");
		this.TPC_Brown = GameObject.Find("Third Person Control (Green)");
	}
	public virtual void Update()
	{
		MonoBehaviour.print("everything");
		// Visibility is only forced within 20 units; OnBecameVisible and OnBecameInvisible handle
		// the rest.
		if (Vector3.Distance(this.TPC_Green.transform.position, this.transform.position) < 20)
		{
			if (this.renderer.isVisible)
			{
				this.renderer.enabled = true;
			}
			else
			{
				if (!this.renderer.isVisible)
				{
					this.renderer.enabled = false;
				}
			}
		}
	}
	public virtual void OnBecameVisible()
	{
		this.renderer.enabled = true;
	}
	public virtual void OnBecameInvisible()
	{
		this.renderer.enabled = false;
	}
}
