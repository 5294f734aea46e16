/*
 * Follows only the target's height after updates, fixing x at 0 and z at -10 before adding the
 * offset.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Vector3 offset;
	public Transform target;

	void Start () {
		
	}
	
	void LateUpdate () {
		transform.position = new Vector3(0, target.position.y, -10) + offset;
	}
}
