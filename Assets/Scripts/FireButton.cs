using System;
using UnityEngine;

[Serializable]
public class FireButton : MonoBehaviour
{
	/// <summary>
	/// Static zoom state of the green soldier, toggled by GameControllerNew's zoom button.
	/// </summary>
	public static bool isZoomGreen;
	public virtual void Start()
	{
		FireButton.isZoomGreen = false;
	}
}
