/*
 * Cycles signal poles so one at a time is green, by swapping materials on each pole's child
 * renderers. yellowWait moves from the current pole to the next, waits 1 second and sets the final
 * materials; greenWait restarts it after 3 seconds, so each step lasts about 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class SignalsHandling : MonoBehaviour
{

	public GameObject[] poles;
	public Material[] signals_materials;
	int green_index;
	public GameObject[] trigger_position;
	bool green_on;

	void Start ()
	{
		StartCoroutine (yellowWait ());
	}


	IEnumerator yellowWait ()
	{
		
		green_on = false;

		poles [green_index].transform.GetChild (0).GetComponent<Renderer> ().material = signals_materials [1];
		poles [green_index].transform.GetChild (2).GetComponent<Renderer> ().material = signals_materials [4];
		// Child 3 returns to its trigger position here; Update pushes the green pole's child 3
		// down 20 units each frame while it is green.
		poles [green_index].transform.GetChild (3).position = trigger_position [green_index].transform.position;

		// With green_index starting at 0, the first cycle treats pole 0 as the previous pole, so
		// with two or more poles pole 1 turns green first.
		green_index++;
		if (green_index == poles.Length) {
			green_index = 0;
		}

		poles [green_index].transform.GetChild (1).GetComponent<Renderer> ().material = signals_materials [3];
		poles [green_index].transform.GetChild (2).GetComponent<Renderer> ().material = signals_materials [4];

		yield return new WaitForSeconds (1);

		if (green_index == 0) {
			poles [0].transform.GetChild (5).gameObject.SetActive (false);
		} else {
			poles [0].transform.GetChild (5).gameObject.SetActive (true);
		}

		for (int i = 0; i < poles.Length; i++) {

			if (i == green_index) {
				poles [green_index].transform.GetChild (0).GetComponent<Renderer> ().material = signals_materials [0];
				poles [green_index].transform.GetChild (1).GetComponent<Renderer> ().material = signals_materials [3];
				green_on = true;
			} else {
				poles [i].transform.GetChild (1).GetComponent<Renderer> ().material = signals_materials [2];
			}
			poles [i].transform.GetChild (2).GetComponent<Renderer> ().material = signals_materials [5];

		}

		StartCoroutine (greenWait (3));
	}

	void Update ()
	{
		if (green_on) {
			poles [green_index].transform.GetChild (3).Translate (Vector3.down * 20);
		}
	}


	IEnumerator greenWait (float wait)
	{
		yield return new WaitForSeconds (wait);
		StartCoroutine (yellowWait ());
	}
}
