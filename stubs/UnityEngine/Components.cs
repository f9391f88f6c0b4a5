// Stand-in for the Unity engine, not Unity: components, assets, values and the immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// This takes the first active enabled Camera whatever its tag, while Unity's Camera.main
		/// wants the MainCamera tag.
		/// </summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		bool visible;

		/// <summary>
		/// Here isVisible can be set, and setting it sends OnBecameVisible or OnBecameInvisible; in
		/// Unity it is read-only and set by rendering.
		/// </summary>
		public bool isVisible
		{
			get => visible;
			set
			{
				// A disabled renderer is not drawn, so it cannot become visible.
				if (value == visible || value && !enabled)
					return;
				visible = value;
				foreach (var c in gameObject.components.ToArray())
					(c as MonoBehaviour)?.Call(value ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, transform.position);
		/// <summary>
		/// This only logs the clip's name and plays nothing, unlike Unity.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.log.Add("sound " + clip.name);
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed;
		bool stopped, going;
		Vector3 target;

		public Vector3 destination
		{
			get => target;
			set
			{
				target = value;
				going = true;
			}
		}

		public void Stop(bool stopUpdates = false) => stopped = true;
		public void Resume() => stopped = false;

		// Straight toward the destination by speed * deltaTime, no further.
		internal void Move()
		{
			float left = Vector3.Distance(target, transform.position);
			if (stopped || !going || left == 0)
				return;
			transform.forward = Vector3.Times(target - transform.position, 1 / left);
			float step = Math.Min(left, speed * Time.deltaTime);
			transform.position = transform.position + Vector3.Times(transform.forward, step);
		}
	}

	public enum PlayMode { StopAll }

	public enum WrapMode { Loop }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		HashSet<string> playing = new HashSet<string>();

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };

		public void Play(string animation, PlayMode mode)
		{
			if (mode == PlayMode.StopAll)
				playing.Clear();
			playing.Add(animation);
		}

		public void Stop(string name) => playing.Remove(name);
		public bool IsPlaying(string name) => playing.Contains(name);
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public WrapMode wrapMode;
	}

	public class AnimationClip : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	// Draws nothing: each call is recorded in Engine.screen, and a button answers the frame's click.
	public static class GUI
	{
		public static int depth;
		public static Color color = new Color(1, 1, 1, 1);
		internal static (float x, float y)? click;

		public static void DrawTexture(Rect position, Texture image) => Engine.screen.Add((position, image?.name));
		public static void Label(Rect position, string text, GUIStyle style) => Engine.screen.Add((position, text));

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			DrawTexture(position, image);
			if (!(click is (float x, float y)) || x < position.x || x >= position.x + position.width || y < position.y || y >= position.y + position.height)
				return false;
			click = null;
			return true;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => inDirection - Times(inNormal, 2 * Dot(inDirection, inNormal));
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		internal static Vector3 Times(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
	}
}
