/*
 * Settings screen that mirrors the stored "sound" and "music" preferences in two toggles and
 * writes them back when they change, starting or pausing the persistent DataControl music to
 * match. The Home button and Escape both load the Home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUIManager : MonoBehaviour {

	public Toggle sound;
	public Toggle music;

	// Use this for initialization
	void Start () {
		// A missing key reads as 0 and shows off.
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

	public void ToggleSound() {
		if (sound.isOn) {
			PlayerPrefs.SetInt ("sound", 1);
		} else if (!sound.isOn) {
			PlayerPrefs.SetInt ("sound", 0);
		}
	}

	public void ToggleMusic() {
		if (music.isOn) {
			PlayerPrefs.SetInt ("music", 1);
			DataControl.dataControl.PlayMusic ();
		} else if (!music.isOn) {
			PlayerPrefs.SetInt ("music", 0);
			DataControl.dataControl.PauseMusic ();
		}
	}

	public void GoHome()
	{
		Application.LoadLevel ("Home");
	}

	void Update()
	{
		// Home
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel ("Home");
		}
	}
}
