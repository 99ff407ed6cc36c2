/*
 * Halts the assigned motor controller inside Traffic or either stop-signal trigger and restores
 * speed on exit unless StopTraffic or StationStop has latched station_stop, which StationMove
 * clears.
 */
using UnityEngine;

public class TrafficInput : MonoBehaviour
{

	public FluffyUnderware.Curvy.Examples.MotorController motor_controller;
	public int speed;
	bool station_stop;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Traffic" || other.tag == "TrafficStopSignal" || other.tag == "TrafficStopSignal2") {
			motor_controller.Speed = 0;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Traffic" || other.tag == "TrafficStopSignal"|| other.tag == "TrafficStopSignal2") {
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
		// Only a moving vehicle latches the stop, so one already held by a trigger still resumes
		// when it leaves that trigger.
		if (motor_controller.Speed != 0) {
			station_stop = true;
			motor_controller.Speed = 0;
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
