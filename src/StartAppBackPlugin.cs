using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
	void Start () 
	{
		// Load the ad at start so it is ready to show when back is pressed.
		StartApp.StartAppWrapper.loadAd();
	}

	void Update () 
	{
		// When back is pressed, try to show the ad; if none is ready, quit the application.
		if(Input.GetKeyUp(KeyCode.Escape))
			if(!StartApp.StartAppWrapper.onBackPressed(gameObject.name)) 
				exit();
	}
	
	void exit()
	{
		Application.Quit();
	}
}
