/*
 * Stacks pooled birds upward. Start places 70 at once, then a coroutine adds one every
 * platformSpawnFrequency seconds. Each bird gets a random x in [-2.5, 2.5] and sits a random 2 to
 * 2.5 units above the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformMaker : MonoBehaviour {

	public Vector3 startPos;
	private Vector3 lastPos;
	public float minYOffset = 2f;
	public float maxYOffset = 2.5f;
	public Vector3 offset = new Vector3 (0f, 1f, 0f);
	public float platformSpawnFrequency = 0.3f;

	// Use this for initialization
	void Start () {

		lastPos = startPos;

		for (int i = 0; i < 70; i++) {
			GameObject go = ObjectPool.current.GetBird ();
			offset.y = Random.Range (minYOffset, maxYOffset);
			offset.x = Random.Range (-2.5f, 2.5f);
			go.transform.position = new Vector3 (offset.x, lastPos.y + offset.y, 0f);
			// Only lastPos.y is read later. From y 0, offsets of 2.2 and then 2.4 place birds at
			// 2.2 and 4.6.
			lastPos += offset;
			go.SetActive (true);
		}

		StartCoroutine (MakePlatform ());
	}

	IEnumerator MakePlatform() {
		while (true) {
			yield return new WaitForSeconds (platformSpawnFrequency);
			GameObject obj = ObjectPool.current.GetBird ();
			offset.y = Random.Range (minYOffset, maxYOffset);
			offset.x = Random.Range (-2.5f, 2.5f);
			obj.transform.position = new Vector3 (offset.x, lastPos.y + offset.y, 0f);
			lastPos += offset;
			obj.SetActive (true);
		}
	}
}
