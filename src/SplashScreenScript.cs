/*
 * Activates Google Play Games as the social platform, starts signing in the local user, and loads
 * Home after 3 s whether or not sign-in has finished.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SplashScreenScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.Activate ();

		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				Debug.Log("success");
			}
		}); 

		Invoke ("GoHome", 3f);
	}

	void GoHome() {
		Application.LoadLevel ("Home");
	}
}
