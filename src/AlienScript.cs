/*
 * Moves the player diagonally, flips it horizontally on Space or a new touch, and counts travelled
 * metres that are shown on screen and pick the speed. A Meteor hit stops the count, shows the
 * explosion, hides the player and loads GameOver after a second; destruction saves the count as
 * the latest score and, if higher, the best.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AlienScript : MonoBehaviour {

	public float speed = 5f ;
	private Vector3 direction = new Vector3(-1f, 1f, 1f);
	public Transform leftWall, rightWall;
	public Text distanceText;
	private bool isHit;

	private float distance;
	private int dis;
	public GameObject explosion;

	void Start () {
		distance = 0f;
	}

	void Update () {
		if(!isHit) {
			transform.Translate(direction * Time.deltaTime * speed);
			// Metres grow six times as fast as movement, so one second at speed 2.5 adds 15.
			distance += Time.deltaTime * speed * 6f;
			dis = Mathf.FloorToInt(distance);

			// Later checks override earlier ones, so at 700 m the speed is 3.5.
			if(dis >= 200) {
                    speed = 2.5f;
			}
			if(dis >= 300) {
                    speed = 2.75f;
			}
			if(dis >= 500) {
                    speed = 3f;
			}
			if(dis >= 650) {
                    speed = 3.5f;
			}
			if(dis >= 800) {
                    speed = 4f;

			}
			if(dis >= 2500) {
                    speed = 5f;
			}
			if(dis >= 5000) {
                    speed = 6f;
			}
			distanceText.text = dis + "m";
		}

		if(Input.GetKeyDown(KeyCode.Space)) {
			direction.x = -direction.x;
		}
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				direction.x = -direction.x;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.CompareTag("Meteor")) {
			Debug.Log("wall");
			isHit = true;
			explosion.transform.position = transform.position;
			explosion.SetActive(true);

			this.gameObject.SetActive(false);
			Invoke("GotoGameOverScreen", 1f);
		}
	}

	void GotoGameOverScreen() {
		Application.LoadLevel("GameOver");
	}

	void OnBecameInvisible() {
	}

	void OnDestroy() {
		DataControl.dataControl.LatestScore = dis;
		if(dis > DataControl.dataControl.LoadBestScore()) {
			DataControl.dataControl.SaveBestScore(dis);
		}
	}
}
