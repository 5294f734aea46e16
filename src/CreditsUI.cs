/*
 * Returns to the Home scene when Escape is pressed or GoHome is called, while the other two public
 * methods open external web pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsUI : MonoBehaviour {
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Home");
		}
		
	}

	public void GoHome() {
		Application.LoadLevel("Home");
	}

	public void GotoWebsite() {
		Application.OpenURL("http://www.lanrinia.example");
	}

	public void GotoFBPage() {
		Application.OpenURL("https://www.facebook.com/Lanrinia-1000000000000000/timeline/");
	}

}
