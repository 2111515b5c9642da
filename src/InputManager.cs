/*
 * Routes controller input to up to four Inputable targets held in numbered slots. One instance
 * lives in a static field, and the static entry points reach it through Instance(), which creates
 * a new GameObject with a manager if none exists. WakeUp must supply the prefabs before that
 * instance's Start runs. Start then builds a Controller and a Player for each joystick and pairs
 * them by index. KeyPress forwards a button by invoking a method named after the ControllerInput
 * value, while thumbstick values go straight to the virtual handlers.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
		[SerializeField] Controller Controller1;
		[SerializeField] Controller Controller2;
		[SerializeField] Controller Controller3;
		[SerializeField] Controller Controller4;

		[SerializeField] Inputable Player1;
		[SerializeField] Inputable Player2;
		[SerializeField] Inputable Player3;
		[SerializeField] Inputable Player4;  
		  
		GameObject controllerPrefab;
		GameObject playerPrefab;

    	void Start ()
		{
				// Joysticks beyond the fourth still get both objects instantiated, but the attach
				// methods store neither of them in a slot.
				for (int i = 0; i < Input.GetJoystickNames().Length; i++) 
				{
						Debug.Log("Controller " + i + " = " + Input.GetJoystickNames()[i]);
						var myController = Object.Instantiate (controllerPrefab).GetComponent<Controller>();
						myController.SetAxisMappings (i);
						AttachController_Priv (myController, i);

						// Player must derive from Inputable for it to be passed to
						// AttachPlayer_Priv.
						var myPlayer = Object.Instantiate (playerPrefab).GetComponent<Player>();
						AttachPlayer_Priv (myPlayer, i);
						myPlayer.Initialize (i);
				}
    	}

		static InputManager instance = null;
	 	static InputManager Instance ()
		{
				// Unity's overloaded bool test treats a destroyed manager as absent, so a fresh
				// one is created in that case.
				if (!instance) 
				{
						Debug.Log ("New InputManager created");
						var managerObject = new GameObject("[InputManager]");
						instance = managerObject.AddComponent <InputManager>();
				}

				return instance;
		}

    	void Awake() 
		{
						Debug.Log ("InputManager awake");
            		// The first manager registers itself; a second destroys its whole object so only
            		// the first instance routes input.
            		if( instance && instance != this ) 
								{
                    		Debug.Log("InputManager Destroyed to ensure unicity");
                    		Destroy(this.gameObject);
            		}  
            		else
                    		instance = this;
    	}

		void Update ()
		{}

		public static void KeyPress(ControllerInput pressedKey, Controller sender)
		{
			Instance ().KeyPress_Priv (pressedKey, sender);
		}

		public static void ThumbstickLeft (float vert, float horiz, Controller sender)
		{
			Instance ().ThumbstickLeft_Priv (vert, horiz, sender);
		}

		public static void ThumbstickRight (float vert, float horiz, Controller sender)
		{
			Instance ().ThumbstickRight_Priv (vert, horiz, sender);
		}

		public static void WakeUp (GameObject _controllerPrefab, GameObject _playerPrefab)
		{
				Instance().WakeUp_Priv(_controllerPrefab, _playerPrefab);
				Debug.Log("ControllerPrefab passed = " + _controllerPrefab);
		}

		public static void AttachPlayer (Inputable player, int i)
		{
				Instance ().AttachPlayer_Priv (player, i);
		}

		void KeyPress_Priv(ControllerInput pressedKey, Controller sender)
		{
				// Each slot is tested on its own rather than with else-if. If two slots held the
				// same Controller, both players would receive the input.
				if (sender == Controller1) 
				{
						Debug.Log ("Controller1 sent");
						// Invoke finds the method by name on the target component. For example,
						// ControllerInput.ButtonUp runs ButtonUp(), using Player1's override if it
						// has one.
						Player1.Invoke (pressedKey.ToString (), 0f);
				}

				if (sender == Controller2) 
				{
						Debug.Log ("Controller2 sent");
						Player2.Invoke (pressedKey.ToString (), 0f);
				}

				if (sender == Controller3) 
				{
						Debug.Log ("Controller3 sent");
						Player3.Invoke (pressedKey.ToString (), 0f);
				}

				if (sender == Controller4) 
				{
						Debug.Log ("Controller4 sent");
						Player4.Invoke (pressedKey.ToString (), 0f);
				}
		}

		void ThumbstickLeft_Priv (float vert, float horiz, Controller sender)
		{
				if (sender == Controller1) 
				{
					Player1.ThumbstickLeft (vert, horiz);
				}

				if (sender == Controller2) 
				{
					Player2.ThumbstickLeft (vert, horiz);
				}

				if (sender == Controller3) 
				{
					Player3.ThumbstickLeft (vert, horiz);
				}
				if (sender == Controller4) 
				{
					Player4.ThumbstickLeft (vert, horiz);
				}
		}

		void ThumbstickRight_Priv (float vert, float horiz, Controller sender)
		{
				if (sender == Controller1) 
				{
						Player1.ThumbstickRight (vert, horiz);
				}

				if (sender == Controller2) 
				{
						Player2.ThumbstickRight (vert, horiz);
				}

				if (sender == Controller3) 
				{
						Player3.ThumbstickRight (vert, horiz);
				}

				if (sender == Controller4) 
				{
						Player4.ThumbstickRight (vert, horiz);
				}
		}

		void WakeUp_Priv (GameObject _controllerPrefab, GameObject _playerPrefab)
		{
				controllerPrefab = _controllerPrefab;
				playerPrefab = _playerPrefab;
		}

		/// <summary>
		/// Any index other than 0 to 3 leaves every slot unchanged.
		/// </summary>
		void AttachController_Priv (Controller controller, int i)
		{
			if (i == 0)
				Controller1 = controller;
			else if (i == 1)
					Controller2 = controller;
			else if (i == 2)
					Controller3 = controller;
			else if (i == 3)
					Controller4 = controller;
		}

		void AttachPlayer_Priv (Inputable player, int i)
		{
				if (i == 0)
				Player1 = player;
				else if (i == 1)
				Player2 = player;
				else if (i == 2)
				Player3 = player;
				else if (i == 3)
				Player4 = player;
		}
}
