/*
 * Component whose Start does nothing.
 */
using UnityEngine;

public class SoomlaScript : MonoBehaviour {

	void Start () {
		
	}

}
