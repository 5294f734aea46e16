using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotScript : MonoBehaviour {

	WWW www;

	IEnumerator Start () {
		// Loads the saved image from persistent storage through a file URL.
		www = new WWW ("file://" + Application.persistentDataPath + "/droppybirds.jpg");
		yield return www;

		RawImage rawImg = GetComponent<RawImage> ();
		rawImg.texture = www.texture;
	}
}
