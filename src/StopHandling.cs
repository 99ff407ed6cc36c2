/*
 * At a stop, sends waiting civilians to the player's Pick trigger or, when none wait, lets 4 to 7
 * passengers off one by one toward the stop's DropPoint children. It stores the total in the
 * static count_passenger, reports drop_count to BusPassenger and opens the next parking or marks
 * the level complete.
 */
using UnityEngine;
using System.Collections;

public class StopHandling : MonoBehaviour
{
	public GameObject next_parking;
	public static int count_passenger = 0;
	BusPassenger bus_passenger;
	GameObject drop_passenger;
	Transform pick;
	int drop_count;

	void Start ()
	{
		
		drop_passenger = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (0).FindChild ("DropPassenger").gameObject;
		pick = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (0).FindChild ("Trigger").FindChild ("Pick");
		if (pick != null) {
			bus_passenger = GameObject.Find ("EventHandling").GetComponent<BusPassenger> ();
		}
	}

	public void CivilianMove ()
	{
		GameObject civilian_group = transform.GetChild (0).gameObject;

		for (int i = 0; i < civilian_group.transform.childCount; i++) {

			civilian_group.transform.GetChild (i).GetComponent<Rigidbody> ().isKinematic = false;
			civilian_group.transform.GetChild (i).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = pick;
			civilian_group.transform.GetChild (i).GetComponent<UnityEngine.AI.NavMeshAgent> ().speed = 0.4f;
		}

		if (civilian_group.transform.childCount == 0) {
			// Random.Range with ints excludes the upper bound, so this yields 4 to 7.
			drop_count = Random.Range (4, 8);
			StartCoroutine (waitForDropPassenger ());
		}

		// With 3 civilians waiting and no drop this is 3; with none waiting and drop_count 5 it is
		// 5.
		count_passenger = civilian_group.transform.childCount + drop_count;

		if (next_parking != null) {
			next_parking.SetActive (true);
		} else {
			DataStorage.level_complete = true;
		}

		bus_passenger.UpdatePassenger (drop_count, false);
	}


	IEnumerator waitForDropPassenger ()
	{
		yield return new WaitForSeconds (1);

		Transform drop_target = transform.FindChild ("DropPoint");
		int index = 0;
		Debug.Log (index + " in");
		for (int i = (drop_count - 1); i >= 0; i--) {
			drop_passenger.transform.GetChild (0).gameObject.SetActive (true);
			drop_passenger.transform.GetChild (0).GetComponent<Rigidbody> ().isKinematic = false;
			drop_passenger.transform.GetChild (0).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = drop_target.GetChild (index++);
			Debug.Log (index + " 1 in");
			// Detaching moves the next hidden passenger into slot 0 for the following pass; 5
			// drops reach DropPoint children 0 to 4 between 1 and 7 seconds.
			drop_passenger.transform.GetChild (0).parent = null;
			yield return new WaitForSeconds (1.5f);
		}
	}
}
