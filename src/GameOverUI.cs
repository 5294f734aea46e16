/*
 * Game-over screen that resets the time scale, shows the latest score and the stored best score
 * with an "m" suffix, and reports the best score to the active social platform's leaderboard.
 * Buttons call the public methods to restart, go home, open the leaderboard, or swap the login
 * button for the share button, and Escape also returns home.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game-over screen that shows the score AlienScript handed to DataControl when the Gameplay
/// scene unloaded.
/// </summary>
public class GameOverUI : MonoBehaviour {

	public static GameOverUI current;
	public Text latestScoreText;
	public Text bestScoreText;
	private int latestScore;
	public Texture2D my;

	public GameObject shareImageBtn;
	public GameObject loginBtn;

	public GameObject screenShot;

	private Texture2D shareTexture;
	private WWW www;

	void Awake() {
		GameOverUI.current = this;
	}

	// Use this for initialization
	void Start () {
		// Restores normal time in case the scene was loaded while the game was paused at 0.
		Time.timeScale = 1;

		Debug.Log ("over");

		latestScore = DataControl.dataControl.LatestScore;
		latestScoreText.text = latestScore.ToString () + "m";
		int best = DataControl.dataControl.LoadBestScore ();
		bestScoreText.text = best.ToString () + "m";

		Social.Active.ReportScore (best, "YOUR_LEADERBOARD_ID", (bool success) => {
		});
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("Home");
		}
	}

	public void GoToFB() {
		Application.OpenURL("https://studio.example/timeline/");
	}

	public void RestartGame() {
		Application.LoadLevel ("Gameplay");
	}

	public void GoHome() {
		Application.LoadLevel ("Home");
	}

	public void ShowLeaderboard() {
		Social.Active.ShowLeaderboardUI ();
	}

	public void EnableShareBtn () {
		loginBtn.SetActive (false);
		shareImageBtn.SetActive (true);
	}
}
