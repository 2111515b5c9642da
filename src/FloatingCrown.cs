/*
 * Makes the sprite fully opaque at start, then bobs it vertically on a sine of elapsed time.
 */
using UnityEngine;

public class FloatingCrown : MonoBehaviour
{
		private Vector2 floatY;
		private float originalY;
		public float offsetY;
		public float floatStrength = 1;
    void Start ()
		{
				Color color = GetComponent<SpriteRenderer> ().color;
				GetComponent<SpriteRenderer> ().color = new Color (color.r, color.g, color.b, 1f);
				originalY = transform.position.y;

    }
    void Update ()
		{
				floatY = transform.position;
				// Sets y outright instead of offsetting from the start height. For example,
				// floatStrength 1 and offsetY 2 swing y between 1 and 3.
				floatY.y = Mathf.Sin (Time.time) * floatStrength + offsetY;

				transform.position = floatY;
    }
}
