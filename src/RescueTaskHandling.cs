/*
 * Drives the rescue vehicle's animations and effects from UI buttons and hands progress back to
 * TasksHandling. LiftUp opens the doors, spins the wings and schedules the next rescue control;
 * LadderPersonsDown closes the doors and, 6 seconds later, stops the wings and completes the task.
 */
using UnityEngine;
using System.Collections;

public class RescueTaskHandling : MonoBehaviour
{

	public GameObject[] wings;
	public Animation anim;
	public Animation[] doors;
	public GameObject[] water_particles;
	public GameObject safe_persons;
	public Animation person;
	public Animation fire_fighter;
	GameManager manager;
	TasksHandling task_handling;
	SoundManager sound_manager;

	void Start ()
	{
		// The inspector value of anim is replaced by the Animation on the player's first child.
		anim = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (0).GetComponent<Animation> ();
		safe_persons = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (0).FindChild ("Passenger").gameObject;
		manager = GameObject.Find ("EventHandling").GetComponent<GameManager> ();
		task_handling = GameObject.Find ("EventHandling").GetComponent<TasksHandling> ();
		sound_manager = GetComponent<SoundManager> ();
	}

	public void AnimationPlay (GameObject btn)
	{
		// The button's name doubles as the clip name, and the LadderOut button also starts the
		// 3-second wait before civilians are sent to the vehicle.
		anim.Play (btn.name);
		btn.SetActive (false);
		if (btn.name == "LadderOut") {
			
			task_handling.LadderTask ();
		}
	}

	public void LiftUp ()
	{
		fire_fighter.Play ("FireFighterUp");
		doors [0].Play ("Open");
		doors [1].Play ("Open");
		task_handling.RescueTaskBtn ();
		// RotateWings repeats every 0.01 seconds, turning each wing 40 degrees, until
		// waitForTaskComplete cancels it.
		InvokeRepeating ("RotateWings", 0, 0.01f);
	}

	public void WaterBtn (GameObject btn)
	{
		btn.SetActive (false);
		Water (true);
	}

	public void Water (bool value)
	{
		for (int i = 0; i < water_particles.Length; i++) {
			water_particles [i].SetActive (value);
		}
		sound_manager.WaterSound (value);

	}

	public void LadderPersons ()
	{
		person.Play ("LadderPersonIn");
		anim.Play ("LadderIn");
		for (int i = 0; i < safe_persons.transform.childCount; i++) {
			// Rescued persons parented under Passenger have their AI and nav agent switched off
			// while the ladder clips play.
			safe_persons.transform.GetChild (i).GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().enabled = false;
			safe_persons.transform.GetChild (i).GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
		}
	}

	public void LadderPersonsDown ()
	{
		person.Play ("LadderPersonDown");
		fire_fighter.Play ("FireFighterDown");
		doors [0].Play ("Close");
		doors [1].Play ("Close");
		StartCoroutine (waitForTaskComplete ());
	}

	IEnumerator waitForTaskComplete ()
	{
		yield return new WaitForSeconds (6);
		CancelInvoke ("RotateWings");
		task_handling.TaskComplete ();
	}

	void RotateWings ()
	{
		for (int i = 0; i < wings.Length; i++) {
			wings [i].transform.Rotate (Vector3.forward * 40);
		}
	}
}
