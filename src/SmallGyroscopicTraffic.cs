/*
 * Stops a spline-driven vehicle inside a Traffic trigger and restores its speed on exit, unless
 * station_stop has been latched; StationMove clears the latch.
 */
using UnityEngine;
using FluffyUnderware.Curvy.Examples;


public class SmallGyroscopicTraffic : MonoBehaviour
{
	public int speed;
	MotorController motor_controller;
	bool station_stop; 

	void Start ()
	{
		motor_controller = GetComponent<MotorController> ();
		motor_controller.Speed = speed;
	}

	void OnTriggerEnter (Collider other)
	{

		if (other.tag == "Traffic") {
			motor_controller.Speed = 0;
		}
	}

	void OnTriggerExit (Collider other)
	{

		if (other.tag == "Traffic") {
			if (!station_stop) {
				motor_controller.Speed = speed;
			}
		}
	}


	public void StopTraffic ()
	{
		station_stop = true;
		motor_controller.Speed = 0;
	}
	public void StationStop ()
	{
		// The latch is set only when moving, so a vehicle already halted by a trigger resumes on
		// trigger exit.
		if (motor_controller.Speed != 0) {
			motor_controller.Speed = 0;
			station_stop = true;
		}
	}

	public void StationMove ()
	{
		if (station_stop) {
			motor_controller.Speed = speed;
			station_stop = false;
		}
	}
}
