/*
 * Moves the player sideways with the arrow keys and pushes it up by speed on each click or tap. On
 * a collision with non-upward velocity, it stops the player and bounces it up again.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private Rigidbody2D rb2d;
	public float speed = 200f;
	public float yVel = 1f;

	// Use this for initialization
	void Start () {
		rb2d = GetComponent<Rigidbody2D> ();
	}

	void FixedUpdate ()
	{
		if (Input.GetKey (KeyCode.LeftArrow)) {
			transform.Translate (Vector3.left * Time.fixedDeltaTime * yVel);
		}

		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Translate (Vector3.right * Time.fixedDeltaTime * yVel);
		}
	}

	void Update() {
		if(Input.GetMouseButtonDown(0))
		{
			rb2d.AddForce (Vector3.up * speed); 
		}
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.CompareTag ("Right")) {
			Debug.Log ("hit");
			// x becomes x/|x| minus x, so 3.2 goes to -2.2 and -3.2 goes to 2.2, carrying the
			// player to the other side.
			transform.position = new Vector2 (transform.position.x / Mathf.Abs (transform.position.x) - transform.position.x, transform.position.y);
		}

		// Zeroing velocity first makes every bounce start from the same push.
		if (rb2d.velocity.y <= 0) {
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce (Vector3.up * speed);
		}
	}
}
