/*
 * Counts down the level's time limit as MM:SS, shows the rewarded panel at zero, and reports total
 * elapsed time when the game ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSystem : MonoBehaviour
{

	public Text timer;
	public Text timer2;
	public float[] required_time;
	float time;
	string timeFormat;
	GameManager manager;
	bool counting;
	float total_time;

	void Start ()
	{
		manager = GetComponent<GameManager> ();
		// The limit repeats every 5 levels: level 7 reads required_time[2].
		time = required_time [DataStorage.current_level % 5];
		counting = true;
		total_time = time;

	}


	void Update ()
	{
		if (counting) {
			time -= Time.deltaTime;

			int min = (int)(time / 60);

			int seconds = (int)(time % 60);

			timeFormat = string.Format ("{0:00}:{1:00}", min, seconds);
			timer.text = timeFormat;

			if (time <= 0) {
				manager.RewardedPanel ();
				counting = false;
			}
		}
	}

	public void TimeStopResume (bool value)
	{
		counting = value;
	}

	public void ResetTime (float t)
	{
		time = t;
		counting = true;
		total_time += t;
	}

	public void GameOverTime ()
	{
		// With a 180-second limit, one 60-second reset and 30 seconds left, this shows 210 seconds
		// as 03:30; total_time is overwritten.
		total_time = total_time - time;

		int min = (int)(total_time / 60);

		int seconds = (int)(total_time % 60);

		timeFormat = string.Format ("{0:00}:{1:00}", min, seconds);
		timer2.text = timeFormat;
	}
}
