/*
 * Gives each enabled object a random uniform scale from 0.5 to 1, and deactivates it once it
 * leaves view below the main camera's position.
 */
using UnityEngine;

public class MeteorScript : MonoBehaviour {

	void OnEnable() {
		float scale = Random.Range (0.5f, 1f);
		transform.localScale = new Vector3 (scale, scale, scale);
	}

	void OnBecameInvisible() {
		if (Camera.main != null) {
			if (transform.position.y < Camera.main.transform.position.y) {
				gameObject.SetActive (false);
			}
		}
	}
}
