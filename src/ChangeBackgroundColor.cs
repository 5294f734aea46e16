/*
 * Tints the sprite once at start with a random entry from colors, which must not be empty.
 */
using UnityEngine;

public class ChangeBackgroundColor : MonoBehaviour {

	private SpriteRenderer spriteRenderer;

	public Color[] colors;

	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();

		// The integer overload of Random.Range excludes the upper bound, so the index always falls
		// inside the array.
		int randomNumber = Random.Range(0, colors.Length);
		spriteRenderer.color = colors[randomNumber];
	}

}
