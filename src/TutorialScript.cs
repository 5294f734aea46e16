/*
 * Waits for a touch or the Space key, then enables the AlienScript on this object and hides the
 * tap-to-start prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	public GameObject tapToStart;

	private bool gameStarted = false;

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 || Input.GetKeyDown(KeyCode.Space)) {
			if (!gameStarted) {
				GetComponent<AlienScript> ().enabled = true;
				tapToStart.SetActive (false);
			}
		}
	}
}
