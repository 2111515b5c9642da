/*
 * Claims input slot 0 from InputManager and hides its sprite until joystick button 0 is pressed.
 * The left stick then places it around center.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColorPlayerScript : Inputable
{   
	Player myPlayerScript;
	[SerializeField] Vector2 center;
	[SerializeField] float distance;
    void Start ()
	{
		InputManager.AttachPlayer (this, 0);
		GetComponent<SpriteRenderer> ().enabled = false;
	}

    // Update is called once per frame
    void Update ()
	{
        if (Input.GetKeyDown(KeyCode.JoystickButton0))
		{
			GetComponent<SpriteRenderer> ().enabled = true;
		}

    }

		public override void ThumbstickLeft (float vert, float horiz)
		{
		// For example, horiz 1 and vert 0 put it distance units right of center.
		transform.position = center + new Vector2 (horiz*distance, vert*distance);
		}


}
