using System;
using UnityEngine;

[Serializable]
public class HideMe : MonoBehaviour
{
	private GameObject TPC_Green;
	private GameObject TPC_Brown;
	public virtual void Start()
	{
		this.TPC_Green = GameObject.Find("Third Person Control (Green)");
		this.TPC_Brown = GameObject.Find("Third Person Control (Brown)");
	}
	public virtual void Update()
	{
		MonoBehaviour.print("everything");
		// Visibility is only forced within 20 units; OnBecameVisible handles the rest.
		if (Vector3.Distance(this.TPC_Green.transform.position, this.transform.position) < 20)
		{
			if (this.renderer.isVisible)
			{
				this.renderer.enabled = true;
			}
		}
	}
	public virtual void OnBecameVisible()
	{
		this.renderer.enabled = true;
	}
	public virtual void OnBecameInvisible()
	{
		// The renderer stays on: a disabled renderer gets no OnBecameVisible, so it would never
		// show again.
	}
}
