using UnityEngine;

/// <summary>
/// Shows and hides the driving controls, the rescue controls, the water control and the panels.
/// </summary>
public class GameManager : MonoBehaviour
{
	public GameObject control_panel;
	public GameObject[] rescue_controls;
	public GameObject water_control;
	public GameObject[] panels;
	public GameObject rewarded_panel;
	TimeSystem time_system;

	void Start ()
	{
		time_system = GetComponent<TimeSystem> ();
	}

	public void ControlPanel (bool value)
	{
		control_panel.SetActive (value);
		if (value) {
			// Driving again: no rescue control stays on screen.
			RescueControl (-1);
		}
	}

	public void RescueControl (int index)
	{
		for (int i = 0; i < rescue_controls.Length; i++) {
			rescue_controls [i].SetActive (i == index);
		}
	}

	public void WaterControl (bool value)
	{
		water_control.SetActive (value);
	}

	public void ActivePanel (int index)
	{
		panels [index].SetActive (true);
		// Panel 3 is level complete: the timer stops and the time used is shown.
		if (index == 3) {
			time_system.TimeStopResume (false);
			time_system.GameOverTime ();
		}
	}

	public void RewardedPanel ()
	{
		rewarded_panel.SetActive (true);
	}
}
