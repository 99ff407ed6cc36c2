/*
 * Handles passengers at pick, drop and rescue points. A passenger is only processed by a trigger
 * whose name equals its own and is Pick, Drop or SafePerson. Rescued persons are frozen, parented
 * to the player's Passenger object and counted down from 7, and the last one starts
 * TasksHandling.LadderInEvent.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PassengerTrigger : MonoBehaviour
{
	TasksHandling task_handling;
	GameObject player;
	public static int count_safe_person;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (0).FindChild ("Passenger").gameObject;
		task_handling = GameObject.Find ("EventHandling").GetComponent<TasksHandling> ();
		// The count is static and shared, so every instance's Start resets it to 7.
		count_safe_person = 7;
	}

	void OnTriggerEnter (Collider other)
	{

		if (other.tag == "Passenger" && other.name == name && name == "Pick") {
			Destroy (other.gameObject);
		}

		if (other.tag == "Passenger" && other.name == name && name == "Drop") {
			if (other.transform.GetComponent<AICharacterControl> ().target == transform) {
				CommonFeature (other.gameObject);
				other.transform.position = transform.position;
				other.transform.rotation = transform.rotation;
			}
		}

		if (other.tag == "Passenger" && other.name == name && name == "SafePerson") {
			if (other.transform.GetComponent<AICharacterControl> ().target == transform) {
				other.tag = "Untagged";
				CommonFeature (other.gameObject);
				other.transform.parent = player.transform;
				count_safe_person--;

				if (count_safe_person == 0) {
					task_handling.LadderInEvent ();
				}

				Debug.Log (count_safe_person + "  Count safe Person");
			}
		}
	}

	/// <summary>
	/// Untagging makes later trigger checks, which require the Passenger tag, skip this character;
	/// its agent and physics are also frozen and its target cleared.
	/// </summary>
	void CommonFeature (GameObject other)
	{
		other.tag = "Untagged";
		other.transform.GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0.0f;
		other.transform.GetComponent<Rigidbody> ().isKinematic = true;
		other.transform.GetComponent<AICharacterControl> ().target = null;
	}
}
