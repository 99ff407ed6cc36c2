/*
 * Switches between the player, passenger and rescue-scenario views; the player and rescue views
 * also bring back the driving controls through GameManager, which hides every rescue control.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public GameObject player_camera;
	public GameObject passenger_camera;
	public GameObject rescue_scenario_camera;
	GameManager manager;

	/// <summary>
	/// Start runs on the first frame, so a view call made before then has no manager.
	/// </summary>
	void Start ()
	{
		manager = GetComponent<GameManager> ();
	}

	public void PickPassengerView ()
	{
		ShowCamera (passenger_camera);
	}

	public void RescueScenarioView ()
	{
		ShowCamera (rescue_scenario_camera);
		manager.ControlPanel (true);
	}

	public void ResetCamera ()
	{
		ShowCamera (player_camera);
		manager.ControlPanel (true);
	}

	/// <summary>
	/// With distinct views, one comparison per camera leaves only the chosen one on; passing
	/// passenger_camera turns off the other two.
	/// </summary>
	void ShowCamera (GameObject view)
	{
		player_camera.SetActive (view == player_camera);
		passenger_camera.SetActive (view == passenger_camera);
		rescue_scenario_camera.SetActive (view == rescue_scenario_camera);
	}
}
