/*
 * Runs the current level task: a parking trigger calls TaskExecute, which looks up the scene
 * object named Task plus DataStorage.count_task and starts the matching pick, drop or rescue step.
 * Walking tasks finish after a fixed wait; rescue tasks change GameManager's rescue controls and
 * finish through RescueTaskHandling and PassengerTrigger. TaskComplete either advances count_task
 * to the next task or, after the last one, opens panel 3.
 */
using UnityEngine;
using System.Collections;

public class TasksHandling : MonoBehaviour
{
	Tasks current_task;
	GameManager manager;
	CameraControl camera_view;
	Task current_activity;
	VehicleControls vc;
	RescueTaskHandling rescue_task;
	bool multi_tasking;
	bool level_complete;


	void Start ()
	{
		manager = GameObject.Find ("EventHandling").GetComponent<GameManager> ();
		camera_view = GameObject.Find ("EventHandling").GetComponent<CameraControl> ();
		vc = GameObject.Find ("EventHandling").GetComponent<VehicleControls> ();
		rescue_task = GameObject.Find ("EventHandling").GetComponent<RescueTaskHandling> ();
	}

	public void TaskExecute (Tasks task)
	{
		current_task = task;
		// With count_task 2 this finds the object named Task2; the reference is kept for the later
		// completion calls.
		current_activity = GameObject.Find ("Task" + DataStorage.count_task).GetComponent<Task> ();

		// Only the three walking tasks stop the player and switch camera through CommonEvents.
		if (current_task == Tasks.FireMenPick || current_task == Tasks.FireMenDrop || current_task == Tasks.SafePersonsDrop) {
			CommonEvents ();
		}

		if (current_task == Tasks.FireMenPick) {
			current_activity.PickfireFighter (); // Invoking Fire Fighter Pick Up
			StartCoroutine (waitForPickFireFighter ()); //Complete this Task and move towards next task 
		} else if (current_task == Tasks.FireMenDrop) {
			
			current_activity.DropfireFighter (); //Invoking Fire Fighter Route
			StartCoroutine (waitForDrop ()); // Complete this Task and move towards Next Task
		} else if (current_task == Tasks.SafePersonsDrop) {
			
			current_activity.DropCivilian (); // Civilian Drop Off
			StartCoroutine (waitForDrop ()); // Complete this Task and move towards next Task
		} else if (current_task == Tasks.FireExtinguish || current_task == Tasks.FireLadderTask) {
			vc.PlayerStop ();
			manager.ControlPanel (false);
			manager.RescueControl (0);
		} else if (current_task == Tasks.LadderTask) {
			// multi_tasking is set when a FireLadderTask fire is put out, so a ladder parking
			// reached right after it takes this branch.
			if (multi_tasking) {
				manager.RescueControl (3);
				manager.WaterControl (false);
			} else {
				manager.RescueControl (0);
				manager.ControlPanel (false);
			}
			vc.PlayerStop ();
		}


	}

	public void FireTaskComplete ()
	{
		if (current_task == Tasks.FireExtinguish) {
			rescue_task.Water (false);
			manager.WaterControl (false);
			manager.RescueControl (2);
			vc.PlayerStop ();
		} else if (current_task == Tasks.FireLadderTask) {
			rescue_task.Water (false);
			current_activity.ActiveNextParking ();
			// The flag holds until TaskComplete clears it.
			multi_tasking = true;
		
			camera_view.ResetCamera ();
		}
	}

	public void LadderTask ()
	{
		StartCoroutine (waitForPickSafePerson ());
	}

	public void CommonEvents ()
	{
		vc.PlayerStop ();
		manager.ControlPanel (false);
		camera_view.PickPassengerView ();

	}

	public void RescueTaskBtn ()
	{
		if (current_task == Tasks.FireExtinguish || current_task == Tasks.FireLadderTask) {
			StartCoroutine (waitForRescueControl (1));
		} else if (current_task == Tasks.LadderTask) {
			StartCoroutine (waitForRescueControl (3));
		}
	}

	public void TaskComplete ()
	{
		// NextTaskActive returns false after activating the next task, so only then is count_task
		// advanced for the next TaskExecute lookup.
		if (!current_activity.NextTaskActive ()) {
			DataStorage.count_task++;
			camera_view.RescueScenarioView ();
		} else {
			manager.ActivePanel (3);
		}
		multi_tasking = false;
	}

	IEnumerator waitForPickFireFighter ()
	{
		yield return new WaitForSeconds (2.5f);
		TaskComplete ();
	}

	IEnumerator waitForDrop ()
	{
		yield return new WaitForSeconds (5);
		TaskComplete ();
	}

	IEnumerator waitForRescueControl (int value)
	{
		yield return new WaitForSeconds (6);
		manager.RescueControl (value);
	}

	IEnumerator waitForPickSafePerson ()
	{
		yield return new WaitForSeconds (3);
		current_activity.PickCivilian ();
	}

	/// <summary>
	/// PassengerTrigger calls this when the last rescued person boards; rescue control 2 appears 3
	/// seconds after the ladder animation starts.
	/// </summary>
	public void LadderInEvent ()
	{
		rescue_task.LadderPersons ();
		StartCoroutine (waitForLiftDown ());
	}

	IEnumerator waitForLiftDown ()
	{
		yield return new WaitForSeconds (3);
		manager.RescueControl (2);
	}
}
