using UnityEngine;

public class gamesetup : MonoBehaviour {
    public BoxCollider2D leftWall;
    public BoxCollider2D rightWall;
    private Camera mainCam;


    void Start ()
    {
        mainCam = Camera.main;
        leftWall.size = new Vector2(1, mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height * 2, 0)).y); // height*2 to fill the screen for sure
        // Walls sit 1.2 units outside the left and right screen edges; they are computed once, at
        // Start.
        leftWall.offset = new Vector2(mainCam.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - 1.2f, 0);
        rightWall.size = new Vector2(1, mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height * 2, 0)).y); // height*2 to fill the screen for sure
        rightWall.offset = new Vector2(mainCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 1.2f, 0);
    }
}
