/*
 * Applies stored music and sound volumes to the sliders and audio sources, and plays effects:
 * source 0 carries music, source 1 one-shot clips, source 3 the water loop and source 4 the siren.
 * Slider changes are written to DataStorage first and read back, so the stored value is the one
 * applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{

	public AudioSource[] audio_source;
	public AudioClip[] clips;

	public Slider music_slider;
	public Slider sound_slider;
	bool water_sound_on;
	public Sprite[] slider_bar_sprites;
	public Image[] music_sound;
	bool siren_muted;



	void Start ()
	{

		music_slider.value = DataStorage.MusicVolume ();
		sound_slider.value = DataStorage.SoundVolume ();
		audio_source [0].volume = DataStorage.MusicVolume ();
		UpdateSliderBarImages ();

		for (int i = 1; i < audio_source.Length; i++) {
			audio_source [i].volume = DataStorage.SoundVolume ();
		}

		// Source 4's mute is not set here, so the flag assumes it starts muted and the first Horn
		// call unmutes it.
		siren_muted = true;
	}

	//Updates the SilderBar, according to the float value
	void UpdateSliderBarImages ()
	{
		// Volume times 10 truncates to a sprite index: 0.75 gives 7, and 1.0 gives 10, which needs
		// an eleventh sprite.
		int index = (int)(DataStorage.MusicVolume () * 10);
		Debug.Log (index);
		music_sound [0].sprite = slider_bar_sprites [index];
		index = (int)(DataStorage.SoundVolume () * 10);
		music_sound [1].sprite = slider_bar_sprites [index];
	}

	public void ButtonPress ()
	{
		audio_source [1].PlayOneShot (clips [0]);
	}

	public void Horn ()
	{
		// siren_muted is the mute state of source 4, so toggling flips the siren on or off.
		siren_muted = !siren_muted;
		audio_source [4].mute = siren_muted;
	}


	public void WaterSound (bool value)
	{
		water_sound_on = value;
		audio_source [3].mute = !value;
	}

	public void LevelComplete ()
	{


		audio_source [1].PlayOneShot (clips [2]);
		audio_source [2].volume = 0;
	}

	public void LevelFail ()
	{
		audio_source [1].PlayOneShot (clips [3]);
		audio_source [2].volume = 0;
	}


	public void AlertSound ()
	{
		audio_source [1].PlayOneShot (clips [5]);
	}


	public void MusicVolume ()
	{
		DataStorage.MusicVolume (music_slider.value);
		audio_source [0].volume = DataStorage.MusicVolume ();
		UpdateSliderBarImages ();
	}


	public void SoundVolume ()
	{
		DataStorage.SoundVolume (sound_slider.value);
		audio_source [1].volume = DataStorage.SoundVolume ();
		UpdateSliderBarImages ();
	}


	public void MusicHandling (bool value)
	{
		if (value) {
			audio_source [0].volume = DataStorage.MusicVolume ();
		} else {
			audio_source [0].volume = 0;
		}

	}

	public void SoundHandling (bool value)
	{
		if (value) {
			audio_source [2].volume = DataStorage.SoundVolume ();
			if (water_sound_on) {
				audio_source [3].mute = false;
			}
		} else {
			audio_source [2].volume = 0;
			audio_source [3].mute = true;
			// Muting also sets the siren flag so the next Horn call turns the siren back on;
			// turning sound on leaves the siren muted.
			if (!siren_muted) {
				siren_muted = true;
				audio_source [4].mute = true;
			}
		}
	}
}
