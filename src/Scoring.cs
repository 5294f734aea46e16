/*
 * Counts the run's score and shows it, playing a sound when InGameUI.SoundEnabled is set and
 * switching the text animator to state 1 for 0.5 s. When the object is destroyed with the scene,
 * it hands the score to DataControl as LatestScore and saves it if it beats the stored best.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scoring : MonoBehaviour {

	public static Scoring current;

	public Text scoreText;

	private int score;
	private Animator textAnim;

	void Awake () {
		current = this;
		textAnim = scoreText.GetComponent<Animator> ();
	}

	public void AddScore(int i) {

		if (PlayerPrefs.HasKey("firstSession") == false) {
			PlayerPrefs.SetString ("firstSession", "true");
		}

		if (InGameUI.current.SoundEnabled)
			AudioScript.current.PlayScoreSound ();
		
		textAnim.SetInteger ("AnimState", 1);
		score += i;
		scoreText.text = score.ToString ();
		Invoke ("ResetTextState", 0.5f);
	}

	void OnDestroy() {
		DataControl.dataControl.LatestScore = score;
		if (score > DataControl.dataControl.LoadBestScore ()) {
			DataControl.dataControl.SaveBestScore (score);
		}
	}

	void ResetTextState() {
		textAnim.SetInteger ("AnimState", 0);
	}
}
