/*
 * A Bird-tagged collider entering the trigger is frozen and shrunk away over 0.3 s, and it scores
 * one point. It is deactivated 0.4 s later so the pool can reuse it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class House : MonoBehaviour {

	IEnumerator OnTriggerEnter2D(Collider2D col) {
		if (col.CompareTag ("Bird")) {
			col.attachedRigidbody.isKinematic = true;
			col.transform.DOScale (0f, 0.3f);
			Scoring.current.AddScore (1);
			yield return new WaitForSeconds (0.4f);
			col.gameObject.SetActive (false);
		}
	}
}
