/*
 * Hands the configured task to TasksHandling once the vehicle stays in the parking trigger at a
 * speed strictly between -8 and 8, then destroys the parent parking object.
 */
using UnityEngine;

public class ParkingHandling : MonoBehaviour
{
	public Tasks parking;
	VehicleControls vc;
	TasksHandling task_handling;

	void Start ()
	{
		vc = GameObject.Find ("EventHandling").GetComponent<VehicleControls> ();
		task_handling = GameObject.Find ("EventHandling").GetComponent<TasksHandling> ();
	}

	void OnTriggerStay (Collider other)
	{
		if (other.name == "ParkingTrigger" && vc.move_speed < 8 && vc.move_speed > -8) {

			task_handling.TaskExecute (parking);
			if (parking == Tasks.FireExtinguish) {
				transform.parent.GetChild (0).parent = null;
			}

			if (parking == Tasks.LadderTask && transform.parent.childCount > 1) {
				transform.parent.GetChild (0).parent = null;
			}

			if (parking == Tasks.FireLadderTask) {
				// Detaching child 0 shifts the next child into slot 0, so these two calls release
				// the first two children.
				transform.parent.GetChild (0).parent = null;
				transform.parent.GetChild (0).parent = null;
			}

			Destroy (transform.parent.gameObject);
		}
	}
}
