/*
 * Base for anything InputManager can drive; it provides empty virtual handlers for subclasses to
 * override. ThumbstickLeft and ThumbstickRight are called directly with stick values. The
 * parameterless handlers are reached only by name through Invoke, so each name must match a
 * ControllerInput value exactly.
 */
using UnityEngine;

public class Inputable : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
				
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		/// <summary>
		/// The default only logs, so an override is needed for the stick to have any effect.
		/// </summary>
		public virtual void ThumbstickLeft (float vert, float horiz)
		{
				Debug.Log ("Inputtable ThumbstickLeft");
		}

		public virtual void ThumbstickRight (float vert, float horiz)
		{
				Debug.Log ("Inputable ThumbstickRight");
		}

		public virtual void DPadRight () {}

		public virtual void DPadLeft () {}

		public virtual void DPadDown () {}

		public virtual void DPadUp () {}

		public virtual void RightStickUp () {}

		public virtual void RightStickDown () {}

		public virtual void RightStickLeft () {}

		public virtual void RightStickRight () {}

		public virtual void LeftStickUp () {}
		
		public virtual void LeftStickDown () {}
		
		public virtual void LeftStickLeft () {}

		public virtual void LeftStickRight () {}

		public virtual void CntStart () {}

		public virtual void CntSelect () {}

		/// <summary>
		/// Renaming a button handler quietly breaks routing, because the match is made by string at
		/// runtime, not checked at compile time.
		/// </summary>
		public virtual void ButtonUp () {}

		public virtual void ButtonDown () {}

		public virtual void ButtonDownRelease () {}

		public virtual void ButtonLeft () {}

		public virtual void ButtonRight () {}

		public virtual void ButtonRightRelease () {}

		public virtual void TriggerRight () { Debug.Log("Inputable TriggerRight"); }

		public virtual void TriggerLeft () { Debug.Log ("Inputable TriggerLeft");}

		public virtual void TriggerRightUp () {}

		public virtual void TriggerLeftUp () {}

		public virtual void BumperRight () {}

		public virtual void BumperLeft () {}

		public virtual void ButtonLeftStick () {}

		public virtual void ButtonRightStick () {}
}
