/*
 * In-game pause panel and audio toggles. Start copies the stored "sound" and "music" preferences
 * into the toggles, and the handlers write them back. Sound is also kept in SoundEnabled for
 * Scoring, and music is started or paused through the persistent DataControl. Escape pauses the
 * game.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake so Scoring can read SoundEnabled.
	/// </summary>
	public static InGameUI current;
	public GameObject panel;
	public GameObject pauseBtn;

	public Toggle sound;
	public Toggle music;

	private bool soundEnabled;

	public bool SoundEnabled {
		get {
			return soundEnabled;
		}
		set {
			soundEnabled = value;
		}
	}

	void Awake () {
		current = this;
	}

	void Start () {
		Time.timeScale = 1;

		// A missing key reads as 0, so the toggle shows off.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			sound.isOn = true;
		} else {
			sound.isOn = false;
		}

		if (PlayerPrefs.GetInt ("music") == 1) {
			music.isOn = true;
		} else {
			music.isOn = false;
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			PauseGame ();
		}
	}

	public void PauseGame() {
		// A time scale of 0 stops physics and scaled timers such as Invoke and WaitForSeconds
		// while the panel is shown.
		Time.timeScale = 0;
		pauseBtn.SetActive (false);
		panel.SetActive (true);
	}

	public void ResumeGame() {
		Time.timeScale = 1;
		panel.SetActive (false);
		pauseBtn.SetActive (true);
	}

	public void ReloadTheGame() {
		Debug.Log (Application.loadedLevelName);
		Application.LoadLevel ("Gameplay");
	}

	public void GoHomeScreen() {
		Application.LoadLevel ("Home");
	}

	public void SoundToggle() {
		if (sound.isOn) {
			PlayerPrefs.SetInt ("sound", 1);
			SoundEnabled = true;
		} else if (!sound.isOn) {
			PlayerPrefs.SetInt ("sound", 0);
			SoundEnabled = false;
		}
	}

	public void MusicToggle() {
		if (music.isOn) {
			PlayerPrefs.SetInt ("music", 1);
			DataControl.dataControl.PlayMusic ();
		} else if (!music.isOn) {
			PlayerPrefs.SetInt ("music", 0);
			DataControl.dataControl.PauseMusic ();
		}
	}
}
