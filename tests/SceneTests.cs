/*
 * Checks each scene's behaviour by typing the commands the start accepts, through GameTest.Run.
 * That method fails on a rejected command and returns all text printed since its last call.
 * Assertions read that text, the stored prefs and object positions, so every timing follows from
 * the fixed 0.02 s frame: "wait 0.5" is 25 frames. Each test starts from a reset engine, a deleted
 * data folder and freshly registered scenes. Tests run one at a time because the engine's state is
 * static.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 10, through the start's own scenes and commands.
public class SceneTests : GameTest {

	[Fact]
	public void Splash_signs_in_starts_the_music_and_opens_home_after_three_seconds () {
		Engine.Load ("Splash");
		// Load sent Start before any frame, so the music line and the text after it print before
		// Show's first header. The 2.9 s wait is 145 frames, still short of the switch.
		Assert.Contains ("(plays music)\nsuccess\n== Splash ==", Run ("wait 2.9"));
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		// The extra 0.1 s brings the total to 150 frames, which is 3 s, and the scene changes to
		// Home.
		Assert.Contains ("== Home ==", Run ("wait 0.1"));
	}

	[Fact]
	public void Splash_leaves_music_off_when_the_setting_is_off () {
		PlayerPrefs.SetInt ("music", 0);
		Engine.Load ("Splash");
		Assert.DoesNotContain ("(plays music)", Run ("wait 0.1"));
	}

	[Fact]
	public void Splash_back_shows_the_ready_ad_then_quits () {
		Engine.Load ("Splash");
		// The ad plug-in was given one ad to ready, so the first Escape shows it instead of
		// quitting. The second Escape finds no ad ready, and the game quits.
		Assert.Contains ("(shows an ad)", Run ("wait 0.1", "Escape"));
		Assert.False (Engine.quit);
		Run ("Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Home_animates_stores_sound_on_and_play_opens_gameplay_half_a_second_later () {
		GoHome ();
		Run ("wait 1.1");
		Assert.Equal (2.38f, Find ("Logo").transform.position.y);
		Assert.Equal (1f, Find ("Birds").transform.localScale.x);
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		// Once Play is clicked no control shows, so the controls line is empty brackets.
		Assert.EndsWith ("[]\n", Run ("Play"));
		Assert.True (Find ("Loading").activeInHierarchy);
		Assert.DoesNotContain ("==", Run ("wait 0.4"));
		Assert.Contains ("== Gameplay ==", Run ("wait 0.1"));
	}

	[Fact]
	public void Home_shows_the_leaderboard_opens_settings_and_credits_and_escape_goes_back_then_quits () {
		GoHome ();
		Assert.Contains ("(leaderboard: no scores)", Run ("Leaderboard"));
		Assert.Contains ("== Settings ==", Run ("Settings"));
		Assert.Contains ("== Home ==", Run ("Escape"));
		Assert.Contains ("== Credits ==", Run ("Credits"));
		Assert.Contains ("== Home ==", Run ("Escape"));
		Run ("Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Settings_toggles_show_and_store_the_settings_and_music_changes_at_once () {
		GoHome ();
		Assert.Contains ("Sound: on\nMusic: on", Run ("Settings", "wait 0.02"));
		Assert.Contains ("(pauses music)", Run ("Music", "Sound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("music") + PlayerPrefs.GetInt ("sound"));
		Assert.Contains ("(plays music)", Run ("Music"));
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		Assert.Contains ("== Home ==", Run ("Home"));
	}

	[Fact]
	public void Settings_show_a_missing_setting_as_off () {
		Engine.Load ("Settings");
		// No prefs file exists in the new folder, so GetInt gives 0 and both toggles show off.
		Assert.Contains ("Sound: off\nMusic: off", Run ("wait 0.02"));
	}

	[Fact]
	public void Credits_open_the_website_and_facebook_and_go_home () {
		GoHome ();
		Assert.Contains ("(opens http://www.lanrinia.example)", Run ("Credits", "Website"));
		Assert.Contains ("(opens https://www.facebook.com/", Run ("Facebook"));
		Assert.Contains ("== Home ==", Run ("Home"));
	}

	[Fact]
	public void Climb_waits_for_a_tap_then_climbs_diagonally_turning_on_each_tap () {
		StartClearGameplay ();
		Transform alien = Find ("Alien").transform, camera = Find ("Main Camera").transform, background = Find ("Background").transform;
		Assert.Contains ("Distance: 0m\nTapToStart", Run ("wait 0.5"));
		// Distance stays at 0 until the tap. After the tap, 0.2 s, a turn with Space and 0.2 s
		// more, the label reads 12m.
		Assert.Contains ("Distance: 12m\n[Pause]", Run ("tap", "wait 0.2", "Space", "wait 0.2"));
		Assert.Equal (-0.1f, alien.position.x, 3);
		Assert.Equal (2.1f, alien.position.y, 3);
		Assert.Equal (new Vector3 (0, alien.position.y, 0), background.position);
		Assert.Contains (background.GetComponent<SpriteRenderer> ().color, background.GetComponent<ChangeBackgroundColor> ().colors);
		Assert.Equal (-4.2f, camera.GetComponent<gamesetup> ().leftWall.offset.x, 3);
		Assert.Equal (4.2f, camera.GetComponent<gamesetup> ().rightWall.offset.x, 3);
	}

	[Fact]
	public void Climb_speed_steps_at_each_distance_threshold () {
		var alien = new GameObject ("Alien").AddComponent<AlienScript> ();
		alien.distanceText = new GameObject ("Distance").AddComponent<Text> ();
		var steps = new List<(string, float)> ();
		// No scene is loaded; the first Frame wakes and starts the new active objects. The loop
		// records the distance text each time speed changes, and stops at seven changes or at
		// 6000m.
		for (float speed = alien.speed; steps.Count < 7 && alien.distanceText.text != "6000m"; Engine.Frame ()) {
			if (alien.speed != speed) steps.Add ((alien.distanceText.text, speed = alien.speed));
		}
		Assert.Equal (new [] { ("200m", 2.5f), ("300m", 2.75f), ("500m", 3f), ("650m", 3.5f), ("800m", 4f), ("2500m", 5f), ("5000m", 6f) }, steps);
	}

	[Fact]
	public void Meteors_are_placed_ahead_then_one_every_0_3_s_and_one_below_the_camera_is_freed_for_reuse () {
		GoHome ();
		Run ("Play", "wait 0.5");
		var placed = Object.FindObjectsOfType<MeteorScript> ().Select (m => m.transform).OrderBy (t => t.position.y).ToList ();
		Assert.Equal (70, placed.Count);
		float last = 0;
		foreach (var meteor in placed) {
			Assert.InRange (meteor.position.y - last, 2f, 2.5f);
			Assert.InRange (meteor.position.x, -2.5f, 2.5f);
			Assert.InRange (meteor.localScale.x, 0.5f, 1f);
			last = meteor.position.y;
		}
		Run ("wait 0.3");
		// In 0.3 s, which is 15 frames, exactly one meteor is added, again 2 to 2.5 above the
		// highest.
		Assert.InRange (Object.FindObjectsOfType<MeteorScript> ().Select (m => m.transform).Except (placed).Single ().position.y - last, 2f, 2.5f);
		// Moved below the camera's view, the meteor gets OnBecameInvisible at the next frame's
		// visibility check and is freed. The pool then hands it out again.
		placed [0].position = new Vector3 (0, -6, 0);
		Run ("wait 0.02");
		Assert.Same (placed [0].gameObject, ObjectPool.current.GetBird ());

		// The pool grows only when none is free.
		int count = Object.FindObjectsOfType<MeteorScript> (true).Length;
		placed [0].gameObject.SetActive (true);
		// With that meteor active, no pooled meteor is free, so GetBird makes one. Two calls
		// without activating it give the same new object, and the pool grows by just one.
		Assert.Same (ObjectPool.current.GetBird (), ObjectPool.current.GetBird ());
		Assert.Equal (count + 1, Object.FindObjectsOfType<MeteorScript> (true).Length);
	}

	[Fact]
	public void Crash_into_a_meteor_explodes_the_alien_and_opens_game_over_a_second_later_with_a_new_best () {
		StartClearGameplay ();
		// This takes the last meteor in the list, inactive ones included, and the next lines
		// activate it and move it onto the alien. The next frame's physics then finds the two
		// overlapping.
		Transform alien = Find ("Alien").transform, meteor = Object.FindObjectsOfType<MeteorScript> (true).Last ().transform;
		Run ("Space", "wait 0.3");
		meteor.gameObject.SetActive (true);
		meteor.position = alien.position;
		Run ("wait 0.02");
		Assert.False (alien.gameObject.activeInHierarchy);
		Assert.True (Find ("Explosion").activeInHierarchy);
		Assert.Equal (alien.position, Find ("Explosion").transform.position);
		// Game over opens one second after the crash. Nothing changes at 0.9 s, and at 1.0 s 9m
		// shows as both the latest and the new best score.
		Assert.DoesNotContain ("==", Run ("wait 0.9"));
		Assert.Contains ("Latest: 9m\nBest: 9m", Run ("wait 0.1"));
		Assert.Contains ("== Home ==", Run ("Escape"));
	}

	[Fact]
	public void Crash_into_a_wall_opens_game_over_keeping_a_best_that_was_not_beaten_and_no_screenshot () {
		StartClearGameplay ();
		DataControl.dataControl.SaveBestScore (1000);
		// The new data folder holds no screenshot file, so the image stays empty.
		Assert.Contains ("== GameOver ==\nLatest: 21m\nBest: 1000m\nScreenshot: no image", Run ("Space", "wait 0.8"));
		Assert.Contains ("== Home ==", Run ("Home"));
	}

	[Fact]
	public void Pause_stops_time_shows_the_panel_with_its_settings_and_resumes_restarts_or_goes_home () {
		StartClearGameplay ();
		Transform alien = Find ("Alien").transform;
		// Escape pauses, and the alien's height is unchanged half a second later. While timeScale
		// is 0, the engine skips FixedUpdate and physics and gives deltaTime 0.
		Run ("Space", "wait 0.1", "Escape");
		float y = alien.position.y;
		Assert.EndsWith ("Sound: on\nMusic: on\n[Sound] [Music] [Resume] [Restart] [Home]\n", Run ("wait 0.5"));
		Assert.Equal (y, alien.position.y);
		Run ("Sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Run ("Sound");
		Assert.True (InGameUI.current.SoundEnabled);
		Assert.Contains ("(pauses music)", Run ("Music"));
		Assert.Equal (0, PlayerPrefs.GetInt ("music"));
		Assert.EndsWith ("[Pause]\n", Run ("Resume", "wait 0.1"));
		Assert.True (alien.position.y > y);
		// Restart reloads Gameplay, shown by the tap prompt appearing again. The scene name is
		// unchanged, so no header prints.
		Assert.Contains ("TapToStart: Tap to start", Run ("Pause", "Restart"));
		Assert.Contains ("== Home ==", Run ("Pause", "Home", "wait 0.02"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void Game_over_shows_the_scores_and_screenshot_reports_the_best_and_offers_its_buttons () {
		GoHome ();
		DataControl.dataControl.SaveBestScore (120);
		DataControl.dataControl.LatestScore = 42;
		File.WriteAllBytes (Path.Combine (data, "droppybirds.jpg"), new byte [] { 1 });
		Engine.Load ("GameOver");
		Assert.Contains ("Latest: 42m\nBest: 120m\nScreenshot: image\n[Login] [Restart] [Home] [Leaderboard] [Facebook]", Run ("wait 0.04"));
		Assert.Contains ("YOUR_LEADERBOARD_ID 120", Run ("Leaderboard"));
		Assert.Contains ("(opens https://studio.example/timeline/)", Run ("Facebook"));
		// Login hides itself and shows Share, which is listed first because it was registered
		// first.
		Assert.EndsWith ("[Share] [Restart] [Home] [Leaderboard] [Facebook]\n", Run ("Login"));
		Assert.Contains ("== Gameplay ==", Run ("Restart"));
	}

	[Fact]
	public void Save_data_keeps_the_best_score_and_the_coins_each_save_keeping_the_other () {
		Engine.Load ("Splash");
		Run ("wait 0.02");
		var data = DataControl.dataControl;
		Assert.Equal (0, data.LoadBestScore () + data.LoadCoins ());
		data.SaveCoins (7);
		data.SaveBestScore (120);
		Assert.Equal (7, data.LoadCoins ());
		data.SaveCoins (9);
		Assert.Equal (120, data.LoadBestScore ());
	}

	[Fact]
	public void Save_data_control_is_one_that_keeps_its_music_across_scene_loads () {
		GoHome ();
		var first = DataControl.dataControl;
		Engine.Load ("Splash");
		// A second Splash load neither replays the music nor leaves two DataControls. The kept one
		// remains and is still playing.
		Assert.DoesNotContain ("(plays music)", Run ("wait 0.02"));
		Assert.Same (first, Object.FindObjectsOfType<DataControl> ().Single ());
		Assert.True (first.GetComponent<AudioSource> ().isPlaying);
	}
}
