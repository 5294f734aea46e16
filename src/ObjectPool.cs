/*
 * Pool of bird instances. Start makes platformCount copies of the bird prefab, and GetBird returns
 * the first inactive one, or instantiates and keeps a new one when all are active. Callers
 * activate what they get, and deactivating an object returns it. GetObjectList only instantiates a
 * fresh list without pooling.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour {

	public static ObjectPool current;

	public GameObject bird;

	private List<GameObject> platforms;
	public int platformCount = 6;

	void Awake() {
		current = this;
		platforms = new List<GameObject> ();
	}

	// Use this for initialization
	void Start () {
		for (int i = 0; i < platformCount; i++) {
			GameObject go = Instantiate (bird);
			platforms.Add (go);
		}
	}

	public GameObject GetBird() {
		for (int i = 0; i < platforms.Count; i++) {
			if (platforms [i].activeInHierarchy == false) {
				return platforms[i];
			}
		}

		GameObject go = Instantiate (bird);
		platforms.Add (go);
		return go;
	}

	public List<GameObject> GetObjectList (GameObject prefab, int amount) {
		List<GameObject> objList = new List<GameObject> ();
		for (int i = 0; i < amount; i++) {
			GameObject go = Instantiate (prefab);
			objList.Add (go);
		}
		return objList;
	}
}
