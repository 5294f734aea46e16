/*
 * Keeps the background 10 units beyond the main camera each frame, after other updates have moved
 * it.
 */
using UnityEngine;

public class BackgroundFollow : MonoBehaviour {

	void LateUpdate () {
		transform.position = Camera.main.transform.position + new Vector3(0, 0, 10);
	}
}
