/*
 * Loads the GameOver scene when any 2D collider enters this trigger.
 */
using UnityEngine;

public class Border : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col) {
		Application.LoadLevel("GameOver");
	}
}
