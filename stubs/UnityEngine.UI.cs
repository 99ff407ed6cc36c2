// Stand-in for the Unity engine's UI and navigation modules (UnityEngine.UI, UnityEngine.AI): plain
// components that hold what the scripts set. Nothing is drawn and nothing walks.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed;
	}
}
