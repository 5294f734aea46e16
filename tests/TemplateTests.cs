/*
 * Two xUnit facts build template game objects by hand and step them through the test engine. The
 * first drops a bird into a trigger house twice and checks the score text, the animator state, the
 * score sound, the shrink and the deactivation, then checks that the score is still held after
 * another scene loads. The second checks the player's click jump, arrow movement, bounce height
 * and wrap at a wall tagged "Right". State is read back through statics such as InGameUI.current
 * and DataControl.dataControl.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 11 and 12: the template's bird parts, put together as a scene would.
public class TemplateTests : GameTest {

	[Fact]
	public void Bird_entering_a_house_scores_shrinks_is_freed_and_the_score_is_kept_as_the_scene_unloads () {
		Engine.Load ("Splash");
		Run ("wait 0.02");
		var ui = new GameObject ("InGameUI").AddComponent<InGameUI> ();
		ui.sound = ui.gameObject.AddComponent<Toggle> ();
		ui.music = ui.gameObject.AddComponent<Toggle> ();
		var score = new GameObject ("Score").AddComponent<Text> ();
		score.gameObject.AddComponent<Animator> ();
		new GameObject ("Scoring").AddComponent<Scoring> ().scoreText = score;
		var audio = new GameObject ("Audio");
		audio.AddComponent<AudioSource> ();
		audio.AddComponent<AudioScript> ().scoreSound = new AudioClip { name = "score" };
		var house = new GameObject ("House");
		house.AddComponent<BoxCollider2D> ().isTrigger = true;
		house.AddComponent<House> ();
		var bird = new GameObject ("Bird") { tag = "Bird" };
		bird.AddComponent<BoxCollider2D> ();
		var body = bird.AddComponent<Rigidbody2D> ();
		string heard = "";
		for (int points = 1; points <= 2; points++) {
			bird.SetActive (true);
			bird.transform.position = new Vector3 (0, 1.5f, 0);
			bird.transform.localScale = new Vector3 (1, 1, 1);
			body.isKinematic = false;
			// Polls in 0.02 steps, at most 50 of them, until the bird turns kinematic; heard keeps
			// only the last step's output.
			for (int i = 0; i < 50 && !body.isKinematic; i++) heard = Run ("wait 0.02");
			Assert.True (body.isKinematic);
			Assert.Equal (points.ToString (), score.text);
			Assert.Equal (1, score.GetComponent<Animator> ().GetInteger ("AnimState"));
			// The sound is expected only on the second pass, after SoundEnabled is set true at the
			// end of the first.
			Assert.Equal (points == 2, heard.Contains ("(plays score once)"));
			// After 0.36 more seconds the bird is still active with x scale 0, and one more 0.02
			// step deactivates it.
			Run ("wait 0.36");
			Assert.True (bird.activeInHierarchy);
			Assert.Equal (0f, bird.transform.localScale.x);
			Run ("wait 0.02");
			Assert.False (bird.activeInHierarchy);
			InGameUI.current.SoundEnabled = true;
		}
		Engine.Load ("Credits");
		Assert.Equal (2, DataControl.dataControl.LatestScore);
		Assert.Equal (2, DataControl.dataControl.LoadBestScore ());
	}

	[Fact]
	public void Player_rises_on_a_click_moves_by_arrows_bounces_evenly_and_wraps_at_the_right_wall () {
		var player = new GameObject ("Player");
		player.AddComponent<BoxCollider2D> ();
		var body = player.AddComponent<Rigidbody2D> ();
		player.AddComponent<PlayerController> ();
		var ledge = new GameObject ("Ledge");
		ledge.transform.position = new Vector3 (0, -2, 0);
		ledge.AddComponent<BoxCollider2D> ().size = new Vector2 (10, 1);
		Engine.Frame ();
		// Time is frozen for the click frame and restored before the upward velocity is checked.
		Time.timeScale = 0;
		Input.Click ();
		Engine.Frame ();
		Time.timeScale = 1;
		Assert.True (body.velocity.y > 3f);
		Input.Press (KeyCode.LeftArrow);
		Engine.Frame ();
		Assert.Equal (-0.02f, player.transform.position.x, 4);

		var bounces = new List<float> ();
		// Collects vertical velocity whenever it rises between frames, up to three rises in 300
		// frames, and each must equal 4.
		for (int i = 0; i < 300 && bounces.Count < 3; i++) {
			float before = body.velocity.y;
			Engine.Frame ();
			if (body.velocity.y > before) bounces.Add (body.velocity.y);
		}
		Assert.Equal (new [] { 4f, 4f, 4f }, bounces);

		var wall = new GameObject ("Wall") { tag = "Right" };
		wall.transform.position = new Vector3 (3.7f, 5, 0);
		wall.AddComponent<BoxCollider2D> ();
		player.transform.position = new Vector3 (3.2f, 5, 0);
		Engine.Frame ();
		// One frame against the wall moves x from 3.2 to -2.2, a shift of 5.4.
		Assert.Equal (-2.2f, player.transform.position.x, 3);
	}
}
