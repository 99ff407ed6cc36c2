using UnityEngine;

public class VehicleControls : MonoBehaviour
{
	// The player vehicle's speed; negative while reversing.
	public float move_speed;

	public void PlayerStop ()
	{
		move_speed = 0;
	}
}
