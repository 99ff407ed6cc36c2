/*
 * Runs a built game scene through simulated time to check the level timer and the sound controls,
 * rebuilding the scene midway to show that the volumes are kept between starts.
 */
using UnityEngine;
using Xunit;

public class UiTests : SceneTest
{
	[Fact]
	public void LevelTimerCountsDownPausesAndOpensTheTimeOutPanelOnce ()
	{
		DataStorage.current_level = 7;
		// On level 7 the clock starts at three minutes, so half a second in it reads 02:59.
		GameScene.Run (0.5f);
		Assert.Equal ("02:59", scene.time.timer.text);
		scene.time.TimeStopResume (false);
		GameScene.Run (10);
		Assert.Equal ("02:59", scene.time.timer.text);
		scene.time.TimeStopResume (true);
		// Paused time is not counted: 0.5 + 179.4 = 179.9 running seconds is still short of 180,
		// and the next 0.2 s crosses zero.
		GameScene.Run (179.4f);
		Assert.False (scene.manager.rewarded_panel.activeSelf);
		GameScene.Run (0.2f);
		Assert.True (scene.manager.rewarded_panel.activeSelf);
		Assert.Equal ("00:00", scene.time.timer.text);
		// The panel is closed by hand and stays closed, so it opens only when the clock crosses
		// zero and not on every frame at zero.
		scene.manager.rewarded_panel.SetActive (false);
		GameScene.Run (1);
		Assert.False (scene.manager.rewarded_panel.activeSelf);
		scene.time.ResetTime (30);
		GameScene.Run (0.5f);
		Assert.Equal ("00:29", scene.time.timer.text);
		scene.time.GameOverTime ();
		Assert.Equal ("03:00", scene.time.timer2.text);
	}

	[Fact]
	public void SoundVolumesLastFromOneStartToTheNextAndSourcesSwitch ()
	{
		GameScene.Run (0.1f);
		scene.sound.music_slider.value = 0.3f;
		scene.sound.MusicVolume ();
		scene.sound.sound_slider.value = 0.6f;
		scene.sound.SoundVolume ();
		Assert.Equal (0.3f, scene.sound.audio_source [0].volume);
		Assert.Equal (0.6f, scene.sound.audio_source [1].volume);
		Assert.Equal ("Bar6", scene.sound.music_sound [1].sprite.name);

		// Host.Clear and Build start a fresh scene. The sliders come back at 0.3 and 0.6 and every
		// source after the first at 0.6, which shows the volumes were stored.
		Host.Clear ();
		scene = GameScene.Build ();
		GameScene.Run (0.1f);
		AudioSource[] sources = scene.sound.audio_source;
		Assert.Equal (0.3f, scene.sound.music_slider.value);
		Assert.Equal (0.6f, scene.sound.sound_slider.value);
		Assert.Equal (0.3f, sources [0].volume);
		Assert.All (sources [1..], s => Assert.Equal (0.6f, s.volume));
		Assert.Equal ("Bar3", scene.sound.music_sound [0].sprite.name);
		Assert.Equal ("Bar6", scene.sound.music_sound [1].sprite.name);

		scene.sound.MusicHandling (false);
		Assert.Equal (0, sources [0].volume);
		scene.sound.MusicHandling (true);
		Assert.Equal (0.3f, sources [0].volume);
		// Horn flips the mute on source 4 at each call. SoundHandling(false) mutes it along with
		// source 3 and sets source 2 to zero.
		scene.sound.Horn ();
		Assert.False (sources [4].mute);
		scene.sound.WaterSound (true);
		scene.sound.SoundHandling (false);
		Assert.Equal (0, sources [2].volume);
		Assert.True (sources [3].mute && sources [4].mute);
		scene.sound.SoundHandling (true);
		Assert.Equal (0.6f, sources [2].volume);
		Assert.False (sources [3].mute);
		scene.sound.Horn ();
		Assert.False (sources [4].mute);
		scene.sound.Horn ();
		Assert.True (sources [4].mute);

		scene.sound.ButtonPress ();
		Assert.Equal ("Clip0", sources [1].lastOneShot.name);
		scene.sound.AlertSound ();
		Assert.Equal ("Clip5", sources [1].lastOneShot.name);
		// Each level end plays its own clip on source 1 and silences source 2, even right after
		// SoundHandling(true) has restored it.
		foreach ((string clip, System.Action end) in new (string, System.Action)[] { ("Clip3", scene.sound.LevelFail), ("Clip2", scene.sound.LevelComplete) }) {
			scene.sound.SoundHandling (true);
			end ();
			Assert.Equal (clip, sources [1].lastOneShot.name);
			Assert.Equal (0, sources [2].volume);
		}
		// Puts both stored volumes back to 1 so that the 0.3 and 0.6 kept here don't carry into
		// later tests.
		DataStorage.MusicVolume (1);
		DataStorage.SoundVolume (1);
	}
}
