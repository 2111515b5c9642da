/*
 * Polls one joystick's axes and buttons each frame and forwards them to the static InputManager,
 * passing itself as sender so the manager can pick the matching player. SetAxisMappings must run
 * before polling is useful, because it fills in the axis names and key codes for a controller
 * index from 0 to 3. InputManager's Start calls it right after instantiating each controller.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
		public bool invert;
		public InputManager inputManager;
		public string VerticalAxisRight;
		public string HorizontalAxisRight;
		public string VerticalAxisLeft;
		public string HorizontalAxisLeft;
		public string TriggerRightAxis;

		public KeyCode ButtonUp;
		public KeyCode ButtonDown;
		public KeyCode ButtonRight;
		public KeyCode ButtonLeft;
		public KeyCode BumperRight;
		public KeyCode BumperLeft;
		public KeyCode ButtonLeftStick;
		public KeyCode ButtonRightStick;
		public KeyCode start;
		public KeyCode select;
    // Use this for initialization
    void Start ()
		{
    }

    // Update is called once per frame
    void Update ()
		{		
				float leftHorizontal = Input.GetAxisRaw (HorizontalAxisLeft);
				float leftVertical = Input.GetAxisRaw (VerticalAxisLeft);
				float rightHorizontal = Input.GetAxisRaw (HorizontalAxisRight);
				float rightVertical = Input.GetAxisRaw (VerticalAxisRight);
				
				// Acts as a dead zone: nothing is sent unless one component exceeds 0.6 in
				// magnitude. For example, (0.5, 0.5) is ignored, while (0.7, 0) is forwarded.
				if (Mathf.Abs (leftHorizontal) > 0.6f || Mathf.Abs (leftVertical) > 0.6f) 
				{
					InputManager.ThumbstickLeft (leftVertical, leftHorizontal, this);
				}

				if (Mathf.Abs (rightHorizontal) > 0.6f || Mathf.Abs (rightVertical) > 0.6f) 
				{
						// The axes are read again here rather than reused from the locals; within
						// one frame they hold the same values.
						InputManager.ThumbstickRight (Input.GetAxisRaw (VerticalAxisRight), Input.GetAxisRaw (HorizontalAxisRight), this);
					}

				// GetKey stays true while a button is held, so KeyPress repeats on every frame of
				// the hold, not just once.
				if (Input.GetKey (ButtonUp)) 
				{	
					// InputManager turns the ControllerInput value's name into the name of the
					// method it invokes on the player.
					InputManager.KeyPress (ControllerInput.ButtonUp, this);
				}

				if (Input.GetKey (ButtonDown)) 
				{
					InputManager.KeyPress (ControllerInput.ButtonDown, this);
				}

				if (Input.GetKey (ButtonLeft)) 
				{
					InputManager.KeyPress (ControllerInput.ButtonLeft, this);
				}

				if (Input.GetKey (ButtonRight)) 
				{
					InputManager.KeyPress (ControllerInput.ButtonRight, this);
				}

				if (Input.GetKey(BumperRight)) 
				{
					InputManager.KeyPress (ControllerInput.BumperRight, this);
				}
				
				if (Input.GetKey (BumperLeft)) 
				{
					InputManager.KeyPress (ControllerInput.BumperLeft, this);
				}
		}

		public void SetAxisMappings (int controllerNumber)
		{
				// Axis names are one-based, so controllerNumber 0 gives "HorizLeft1". Each such
				// axis must be defined in Unity's input settings, or GetAxisRaw throws.
				HorizontalAxisLeft 	= "HorizLeft"  + (controllerNumber + 1);
        		VerticalAxisLeft 	= "VertLeft"   + (controllerNumber + 1);
				HorizontalAxisRight = "HorizRight" + (controllerNumber + 1);
				VerticalAxisRight 	= "VertRight"  + (controllerNumber + 1);
				TriggerRightAxis = "Cancel"; 

				switch (controllerNumber) 
				{
				// Each pad uses buttons 0 to 3 for the face buttons and 4 and 5 for the bumpers.
				case 0:
						ButtonDown = KeyCode.Joystick1Button0;
						ButtonRight = KeyCode.Joystick1Button1;
						ButtonLeft = KeyCode.Joystick1Button2;
						ButtonUp = KeyCode.Joystick1Button3;

						BumperLeft = KeyCode.Joystick1Button4;
						BumperRight = KeyCode.Joystick1Button5;
						break;
				case 1:
						ButtonDown = KeyCode.Joystick2Button0;
						ButtonRight = KeyCode.Joystick2Button1;
						ButtonLeft = KeyCode.Joystick2Button2;
						ButtonUp = KeyCode.Joystick2Button3;

						BumperLeft = KeyCode.Joystick2Button4;
						BumperRight = KeyCode.Joystick2Button5;
						break;

				case 2:
						ButtonDown = KeyCode.Joystick3Button0;
						ButtonRight = KeyCode.Joystick3Button1;
						ButtonLeft = KeyCode.Joystick3Button2;
						ButtonUp = KeyCode.Joystick3Button3;

						BumperLeft = KeyCode.Joystick3Button4;
						BumperRight = KeyCode.Joystick3Button5;
						break;

				case 3:
						ButtonDown = KeyCode.Joystick4Button0;
						ButtonRight = KeyCode.Joystick4Button1;
						ButtonLeft = KeyCode.Joystick4Button2;
						ButtonUp = KeyCode.Joystick4Button3;

						BumperLeft = KeyCode.Joystick4Button4;
						BumperRight = KeyCode.Joystick4Button5;
						break;

				// For an index outside 0 to 3, the key codes keep whatever values they already
				// had.
				default:
						Debug.Log ("SetAxisMappings fucked up");
						break;
				}
}
}
