using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using DG.Tweening;

/// <summary>
/// Handles main button's actions
/// </summary>

public class HomeUI : MonoBehaviour {

	public Transform logo;
	public Transform birdGroup;

	public GameObject loadingImg;
	public GameObject[] buttons;

	void Start ()
	{
		// timeScale carries across scene loads; reset it in case the player left the pause panel
		// while paused.
		Time.timeScale = 1;
		logo.DOMoveY (2.38f, 1f, false).SetEase (Ease.OutCubic);
		birdGroup.DOScale (1f, 0.4f);

		// Sound defaults to on once; InGameUI and Settings treat 1 as on.
		if (PlayerPrefs.HasKey("sound") == false) {
			PlayerPrefs.SetInt ("sound", 1);
		}
	}

	void Update ()
	{
		// Quit the application
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit ();
		}
	}

	/// <summary>
	/// Play the game.
	/// </summary>
	public void GotoGame ()
	{
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].SetActive (false);
		}
		loadingImg.SetActive (true);
		// Buttons are hidden first so they can't be pressed again during the 0.5 s before Gameplay
		// loads.
		Invoke ("LoadGame", 0.5f);
	}

	void LoadGame() {
		Application.LoadLevel ("Gameplay");
	}

	/// <summary>
	/// Goto settings page.
	/// </summary>
	public void GotoSettings ()
	{
		Application.LoadLevel ("Settings");
	}

	/// <summary>
	/// Shows leaderboard.
	/// </summary>
	public void ShowLeaderboard ()
	{
		Social.Active.ShowLeaderboardUI ();
	}

	/// <summary>
	/// Shows credits.
	/// </summary>
	public void ShowCredits ()
	{
		Application.LoadLevel ("Credits");
	}
}
