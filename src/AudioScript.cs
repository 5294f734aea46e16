/*
 * A static field holds the last-awoken instance, so other code can play the score clip as a
 * one-shot or the source's own clip for flaps.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
	public static AudioScript current;
	public AudioClip scoreSound ;

	private AudioSource source;

	void Awake () {
		current = this ;
	}

	void Start () {
		source = GetComponent<AudioSource>();
	}

	public void PlayScoreSound() {
		source.PlayOneShot(scoreSound);
	}

	public void PlayFlapSound() {
		source.Play();
	}
}
