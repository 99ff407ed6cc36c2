/*
 * Sets nav targets for one task site's fire fighters and civilians, each walking at speed 0.4,
 * with child i sent to target child i. Fire fighters go to the player's Pick trigger or this
 * site's DropPoints; civilians go from the PickCivilian object to the player's DropPoint or from
 * DropCivilian to DropPoints.
 */
using UnityEngine;

public class Task : MonoBehaviour
{
	public GameObject next_task;

	GameObject fire_fighter;
	Transform pick_point;
	Transform drop_points;
	GameObject drop_civilian;

	GameObject pick_civilian;
	Transform pick_civilian_point;


	void Start ()
	{
		fire_fighter = transform.FindChild ("FireFighter").gameObject;
		// These lookups use the player's second child, while the other scripts here use its first.
		pick_point = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (1).FindChild ("Trigger").FindChild ("Pick");
		drop_points = transform.FindChild ("DropPoints");
		drop_civilian = transform.FindChild ("DropCivilian").gameObject;
		pick_civilian_point = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (1).FindChild ("Trigger").FindChild ("DropPoint");
	}

	public void PickfireFighter ()
	{
		// The field is replaced by its child 0, so a later DropfireFighter takes child 1 of this
		// child rather than of the FireFighter object.
		fire_fighter = fire_fighter.transform.GetChild (0).gameObject;
		for (int i = 0; i < fire_fighter.transform.childCount; i++) {
			fire_fighter.transform.GetChild (i).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = pick_point;
			fire_fighter.transform.GetChild (i).GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0.4f;
		}
	}

	public void DropfireFighter ()
	{
		
		fire_fighter = fire_fighter.transform.GetChild (1).gameObject;
		fire_fighter.SetActive (true);

		for (int i = 0; i < fire_fighter.transform.childCount; i++) {
			// DropPoints needs at least as many children as the group, since child i is sent to
			// point i.
			fire_fighter.transform.GetChild (i).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = drop_points.GetChild (i);
			fire_fighter.transform.GetChild (i).GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0.4f;
		}
	}


	public void PickCivilian ()
	{
		pick_civilian = GameObject.Find ("PickCivilian");

		for (int i = 0; i < pick_civilian.transform.childCount; i++) {
			pick_civilian.transform.GetChild (i).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = pick_civilian_point.GetChild (i);
			pick_civilian.transform.GetChild (i).GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0.4f;
		}
	}


	public void DropCivilian ()
	{
		for (int i = 0; i < drop_civilian.transform.childCount; i++) {
			drop_civilian.transform.GetChild (i).gameObject.SetActive (true);
			drop_civilian.transform.GetChild (i).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = drop_points.GetChild (i);
			drop_civilian.transform.GetChild (i).GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0.4f;
		}
	}


	public void ActiveNextParking ()
	{
		GameObject parking = transform.FindChild ("Parking").gameObject;
		if (parking.transform.childCount > 0) {
			parking.transform.GetChild (0).gameObject.SetActive (true);
			// The PickCivilian group is removed only when a parking child exists to activate.
			Destroy (GameObject.Find ("PickCivilian"));
		}
	}

	/// <summary>
	/// Returns true when no next task exists, which TaskComplete treats as the end of the chain.
	/// </summary>
	public bool NextTaskActive ()
	{
		if (next_task != null) {
			next_task.SetActive (true);
			return false;
		} else {
			return true;
		}
	}

}
