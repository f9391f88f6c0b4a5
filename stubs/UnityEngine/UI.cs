// Stand-in for the Unity engine, not Unity: the uGUI components and event data that the scripts use.
namespace UnityEngine.UI
{
	public class Toggle : Component
	{
		public bool isOn;
	}

	public class Text : Component
	{
	}

	public class Button : Component
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}
}
