/*
 * Draws a full-screen texture in OnGUI whose alpha moves fadeSpeed per second in fadeDir, held
 * between 0 and 0.8. OnEnable starts from 1, which is capped to 0.8 on the first draw, fades down
 * and deactivates the object after 1.3 seconds. At fadeSpeed 0.3 the alpha ends near 0.41.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;
	private int drawDepth = -1;
	private float alpha = 1f;
	private int fadeDir = 1;
	private float disablingTime = 10f;
	public virtual void OnGUI()
	{
		GUI.depth = this.drawDepth;
		this.alpha += this.fadeDir * this.fadeSpeed * Time.deltaTime;
		this.alpha = Mathf.Clamp01(this.alpha);
		if (this.alpha > 0.8f)
			this.alpha = 0.8f;
		Color color = GUI.color;
		color.a = this.alpha;
		GUI.color = color;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.fadeOutTexture);
	}
	public virtual void fadeIn()
	{
		this.fadeDir = -1;
	}
	public virtual void fadeOut()
	{
		this.fadeDir = 1;
	}
	public virtual void OnEnable()
	{
		this.alpha = 1f;
		this.fadeIn();
		base.Invoke("DisableMe", 1.3f);
	}
	public virtual void DisableMe()
	{
		base.gameObject.SetActive(false);
	}
}
