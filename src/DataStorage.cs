using UnityEngine;

/// <summary>
/// Game state shared across scripts; the volumes are stored, so they last from one start to the next.
/// </summary>
public static class DataStorage
{
	// The number in the name of the current "Task" object.
	public static int count_task;
	public static int current_level;
	public static bool level_complete;

	public static float MusicVolume ()
	{
		return PlayerPrefs.GetFloat ("MusicVolume", 1);
	}

	public static void MusicVolume (float value)
	{
		PlayerPrefs.SetFloat ("MusicVolume", value);
	}

	public static float SoundVolume ()
	{
		return PlayerPrefs.GetFloat ("SoundVolume", 1);
	}

	public static void SoundVolume (float value)
	{
		PlayerPrefs.SetFloat ("SoundVolume", value);
	}
}
