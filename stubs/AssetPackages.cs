// Stand-in for two asset-store packages (Standard Assets' third-person AI character and Curvy's
// motor controller): plain components that hold the target and speed the scripts set. Nothing moves.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class AICharacterControl : MonoBehaviour
	{
		public Transform target;
	}
}

namespace FluffyUnderware.Curvy.Examples
{
	public class MotorController : MonoBehaviour
	{
		public float Speed;
	}
}
