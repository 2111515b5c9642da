using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{

		[SerializeField]	int FADE_FRAMES;
		bool animating;
		bool fadeDone;
		bool readyToLoad;
		int menuChoice;
    	// Use this for initialization
    	void Start ()
		{	
			animating = false;
			fadeDone = false;
			readyToLoad = false;
			menuChoice = 0;
			StartCoroutine (FadeIn ());
			
    	}

    	// Update is called once per frame
   		void Update ()
		{
			// A fade sets animating, so a further button press cannot start another fade.
			if (!animating) 
			{
				if (Input.GetKeyDown (KeyCode.JoystickButton0)) 
				{	
					// Code 1 loads Game, 2 loads Controls and 3 quits once the fade finishes.
					menuChoice = 1;
					StartCoroutine (FadeAndLoad ());
				} 
				else if (Input.GetKeyDown(KeyCode.JoystickButton1)) 
				{	
					menuChoice = 3;
					StartCoroutine(FadeAndLoad());
				}
				else if (Input.GetKeyDown(KeyCode.JoystickButton7))
				{
					menuChoice = 2;
					StartCoroutine(FadeAndLoad());

				}
					
			}
			// Runs every frame once set, so the scene load or quit is requested repeatedly until
			// the scene changes.
			if (readyToLoad)
			{
				if (menuChoice == 1)
				{
					SceneManager.LoadScene("Game");
				}
				else if (menuChoice == 2)
				{
					SceneManager.LoadScene("Controls");
				}
				else if (menuChoice == 3)
				{
					Application.Quit();
				}
			}
    	}

		/// <summary>
		/// Brightens the image from black to nearly white over FADE_FRAMES frames, and stops once a
		/// fade-out starts; with FADE_FRAMES zero the loop is skipped.
		/// </summary>
		IEnumerator FadeIn()
		{
			for (int i = 0; i < FADE_FRAMES && !animating; i++)
			{	
				gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color((float)i/FADE_FRAMES, (float)i/FADE_FRAMES, (float)i/FADE_FRAMES, 1f);
				yield return null;
			}
			yield return new WaitForFixedUpdate();
		}

		/// <summary>
		/// Darkens from white toward black, then waits half a second before arming the scene
		/// change.
		/// </summary>
		IEnumerator FadeAndLoad()
		{
			Debug.Log ("Start FadeAndLoad");
			animating = true;

			for (int i = 0; i < FADE_FRAMES; i++) 
			{
				Debug.Log("I = " + i + "Numbers = " + (1f - (float)i/FADE_FRAMES));
				gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1f - (float)i/FADE_FRAMES, 1f - (float)i/FADE_FRAMES, 1f - (float)i/FADE_FRAMES, 1f);
				yield return null;
			}
			yield return new WaitForFixedUpdate();
			yield return new WaitForSeconds(.5f);
			StartCoroutine (LoadAsync());
		}

		/// <summary>
		/// Holds off the action for a further 0.2 seconds before raising the flag Update acts on.
		/// </summary>
		IEnumerator LoadAsync()
		{	
			readyToLoad = false;
			yield return new WaitForSeconds(.2f);
			readyToLoad = true;
		}
}
