// The start: does the engine's part, building the six scenes in code, and plays frames as typed commands say.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	// A button or toggle; one in a group (the pause panel) shows only while the group does.
	class Control {
		public GameObject go, group;
		public Action click;
	}

	/// <summary>
	/// Controls of the current scene, keyed by the name the user types. The wrapper in Register
	/// clears this before each builder runs, so a Home or Sound entry never points at an object
	/// from the scene before. A second control with the same name in one scene replaces the first.
	/// </summary>
	static readonly Dictionary<string, Control> controls = new ();
	/// <summary>
	/// Holds the scene name printed last, so the header line appears only when the name changes. A
	/// Restart that reloads Gameplay from Gameplay prints no new header.
	/// </summary>
	static string shown;
	const string help = "Commands: wait S, Space, Escape, tap, or a control's name (in brackets).";

	public static void Main () {
		// This is set before the first load because PlayerPrefs builds its file path from this
		// folder, and the getter creates the folder on each read.
		Application.persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "alien-climb");
		Register ();
		Console.WriteLine (help);
		Engine.Load ("Splash");
		// Load has already built Splash and sent Awake and Start, so this first print shows the
		// scene before any frame is played.
		Show ();
		string line;
		// The loop stops when a script calls Application.Quit, which sets Engine.quit, or when
		// input ends and ReadLine gives null.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// A command that Run rejects plays no frame and only reprints the help.
			if (Run (line.Trim ())) Show ();
			else Console.WriteLine (help);
		}
	}

	public static void Register () {
		// Each scene is registered under the name of its builder.
		foreach (Action build in new Action [] { Splash, Home, Settings, Credits, Gameplay, GameOver }) {
			// Each iteration has its own build variable, so each entry calls its own builder.
			// Method.Name gives the key that Engine.Load looks up, such as "Gameplay".
			SceneManager.scenes [build.Method.Name] = () => { controls.Clear (); build (); };
		}
	}

	// Plays one command: wait S seconds, press a key, tap, or click a control that shows.
	public static bool Run (string command) {
		Control control;
		// Invariant culture makes "wait 0.5" parse with a dot on any locale, and Engine.Play
		// rounds 0.5 / 0.02 to 25 frames. A wait whose number fails to parse falls through the
		// other checks and is rejected.
		if (command.StartsWith ("wait ") && float.TryParse (command.Substring (5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			Engine.Play (seconds);
			return true;
		}
		// Input is set first and one frame follows, so scripts read it in that frame's updates.
		// Frame clears all input at its end.
		if (command == "tap") Input.Tap ();
		else if (Enum.TryParse (command, out KeyCode key) && Enum.IsDefined (key)) Input.Press (key);
		else if (controls.TryGetValue (command, out control) && Shows (control)) control.click ();
		else return false;
		Engine.Frame ();
		return true;
	}

	// Prints what the screen shows.
	public static void Show () {
		if (Application.loadedLevelName != shown) Console.WriteLine ("== " + (shown = Application.loadedLevelName) + " ==");
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text> ()) Console.WriteLine (text.gameObject.name + ": " + text.text);
		// Toggles print only while Shows holds, so the pause panel's Sound and Music lines appear
		// only while the panel is active.
		foreach (var toggle in controls.Values.Where (Shows).Select (c => c.go.GetComponent<Toggle> ()).Where (t => t != null)) {
			Console.WriteLine (toggle.gameObject.name + ": " + (toggle.isOn ? "on" : "off"));
		}
		foreach (var image in UnityEngine.Object.FindObjectsOfType<RawImage> ()) Console.WriteLine (image.gameObject.name + ": " + (image.texture == null ? "no image" : "image"));
		// With nothing shown, Join gives an empty string and the line reads "[]".
		Console.WriteLine ("[" + string.Join ("] [", controls.Where (c => Shows (c.Value)).Select (c => c.Key)) + "]");
	}

	static bool Shows (Control control) => control.go.activeInHierarchy && (control.group == null || control.group.activeInHierarchy);

	/// <summary>
	/// An object made inactive gets no Awake, Start or messages until SetActive(true) wakes it.
	/// </summary>
	static GameObject Thing (string name, bool active = true) {
		var go = new GameObject (name);
		go.SetActive (active);
		return go;
	}

	static GameObject Button (string name, Action click, GameObject group = null) {
		var go = Thing (name);
		controls [name] = new Control { go = go, group = group, click = click };
		return go;
	}

	// A click flips isOn, then calls its method.
	static Toggle Toggle (string name, Action changed, GameObject group = null) {
		// The click is registered empty and replaced on the next line, because the closure needs
		// the toggle, which exists only once Button returns. isOn flips before changed runs, so
		// the handler reads the new value.
		var toggle = Button (name, null, group).AddComponent<Toggle> ();
		controls [name].click = () => { toggle.isOn = !toggle.isOn; changed (); };
		return toggle;
	}

	static Text Label (string name, string text) {
		var label = Thing (name).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static void Splash () {
		var data = Thing ("DataControl");
		// The clip's name is what AudioSource prints, as in "(plays music)".
		data.AddComponent<AudioSource> ().clip = new AudioClip { name = "music" };
		data.AddComponent<DataControl> ();
		var splash = Thing ("Splash");
		splash.AddComponent<SplashScreenScript> ();
		splash.AddComponent<StartAppBackPlugin> ();
		splash.AddComponent<SoomlaScript> ();
	}

	static void Home () {
		var ui = Thing ("HomeUI").AddComponent<HomeUI> ();
		ui.logo = Thing ("Logo").transform;
		ui.logo.position = new Vector3 (0, 6, 0);
		ui.birdGroup = Thing ("Birds").transform;
		// These are start values. After 1.1 s the tests read the logo at y 2.38 and the birds at
		// scale 1.
		ui.birdGroup.localScale = new Vector3 (0, 0, 0);
		ui.loadingImg = Thing ("Loading", false);
		ui.buttons = new [] { Button ("Play", ui.GotoGame), Button ("Settings", ui.GotoSettings), Button ("Leaderboard", ui.ShowLeaderboard), Button ("Credits", ui.ShowCredits) };
	}

	static void Settings () {
		var ui = Thing ("SettingsUI").AddComponent<SettingsUIManager> ();
		ui.sound = Toggle ("Sound", ui.ToggleSound);
		ui.music = Toggle ("Music", ui.ToggleMusic);
		Button ("Home", ui.GoHome);
	}

	static void Credits () {
		var ui = Thing ("CreditsUI").AddComponent<CreditsUI> ();
		Button ("Home", ui.GoHome);
		Button ("Website", ui.GotoWebsite);
		Button ("Facebook", ui.GotoFBPage);
	}

	static void Gameplay () {
		var alien = Thing ("Alien");
		var camera = Thing ("Main Camera");
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraFollow> ().target = alien.transform;
		var setup = camera.AddComponent<gamesetup> ();
		// Both walls are triggers on the camera's own object. Physics skips pairs on one object,
		// so the walls never report each other, only other colliders such as the alien's.
		setup.leftWall = camera.AddComponent<BoxCollider2D> ();
		setup.rightWall = camera.AddComponent<BoxCollider2D> ();
		setup.leftWall.isTrigger = setup.rightWall.isTrigger = true;
		camera.AddComponent<Border> ();

		var background = Thing ("Background");
		background.AddComponent<SpriteRenderer> ();
		background.AddComponent<ChangeBackgroundColor> ().colors = new [] { new Color (0.1f, 0.1f, 0.3f), new Color (0.25f, 0.1f, 0.3f), new Color (0.1f, 0.25f, 0.3f) };
		background.AddComponent<BackgroundFollow> ();

		alien.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
		// Being kinematic, the alien is neither pulled nor moved by Physics. Its Rigidbody2D still
		// lets its pairs be tested, since a pair needs at least one body.
		alien.AddComponent<Rigidbody2D> ().isKinematic = true;
		alien.AddComponent<SpriteRenderer> ();
		var alienScript = alien.AddComponent<AlienScript> ();
		// While disabled, AlienScript gets no Start or updates.
		alienScript.enabled = false;
		alienScript.distanceText = Label ("Distance", "0m");
		alienScript.explosion = Thing ("Explosion", false);
		alien.AddComponent<TutorialScript> ().tapToStart = Label ("TapToStart", "Tap to start").gameObject;

		// The meteor is an inactive template. With no Rigidbody2D, a meteor's collider is checked
		// only against colliders that have one.
		var meteor = Thing ("Meteor", false);
		meteor.tag = "Meteor";
		meteor.AddComponent<BoxCollider2D> ();
		meteor.AddComponent<SpriteRenderer> ();
		meteor.AddComponent<MeteorScript> ();
		Thing ("ObjectPool").AddComponent<ObjectPool> ().bird = meteor;
		Thing ("PlatformMaker").AddComponent<PlatformMaker> ();

		var ui = Thing ("InGameUI").AddComponent<InGameUI> ();
		// The panel starts inactive, so the five controls grouped under it are hidden and only
		// Pause is clickable.
		ui.panel = Thing ("PausePanel", false);
		ui.pauseBtn = Button ("Pause", ui.PauseGame);
		ui.sound = Toggle ("Sound", ui.SoundToggle, ui.panel);
		ui.music = Toggle ("Music", ui.MusicToggle, ui.panel);
		Button ("Resume", ui.ResumeGame, ui.panel);
		Button ("Restart", ui.ReloadTheGame, ui.panel);
		Button ("Home", ui.GoHomeScreen, ui.panel);
	}

	static void GameOver () {
		var ui = Thing ("GameOverUI").AddComponent<GameOverUI> ();
		ui.latestScoreText = Label ("Latest", "");
		ui.bestScoreText = Label ("Best", "");
		// The scene gives Share no method to call; it only shows once Login gives way to it.
		ui.shareImageBtn = Button ("Share", () => { });
		// Share is registered before being hidden, so it stays in controls and shows as soon as
		// its object is activated.
		ui.shareImageBtn.SetActive (false);
		ui.loginBtn = Button ("Login", ui.EnableShareBtn);
		ui.screenShot = Thing ("Screenshot");
		ui.screenShot.AddComponent<RawImage> ();
		ui.screenShot.AddComponent<ScreenshotScript> ();
		Thing ("MYFB").AddComponent<MYFB> ();
		Button ("Restart", ui.RestartGame);
		Button ("Home", ui.GoHome);
		Button ("Leaderboard", ui.ShowLeaderboard);
		Button ("Facebook", ui.GoToFB);
	}
}
