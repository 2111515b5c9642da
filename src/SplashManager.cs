/*
 * Fades a UI Image in from black, then on any key fades it back to black and loads the next scene
 * in build order. Update watches for input until a fade-out starts, and it performs the load once
 * LoadAsync sets readyToLoad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour
{
		[SerializeField]int FADE_FRAMES;
		bool animating;
		bool fadeDone;
		bool readyToLoad;

    // Use this for initialization
    void Start ()
		{
				animating = false;
				fadeDone = false;
				readyToLoad = false;
				StartCoroutine (FadeIn ());
    }

		/// <summary>
		/// Input is polled every frame, so no key press is missed.
		/// </summary>
		void Update()
		{
			if (!animating) 
			{
				if (Input.anyKeyDown) 
				{	
					// Setting animating before the fade stops later key presses and also ends the
					// FadeIn loop.
					animating = true;
					StartCoroutine (FadeAndLoad ());
				} 
					
			}
			if (readyToLoad)
			{
				// Runs every frame while the flag is set; the active scene's build index plus one
				// must exist.
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
			}
		}

		IEnumerator FadeAndLoad()
		{
			Debug.Log ("Start FadeAndLoad");

			for (int i = 0; i < FADE_FRAMES; i++) 
			{
				
				Debug.Log("I = " + i + "Numbers = " + (1f - (float)i/FADE_FRAMES));
				// Brightness steps down from 1 and stops at 1/FADE_FRAMES. For example,
				// FADE_FRAMES 4 gives 1, 0.75, 0.5 and 0.25.
				gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1f - (float)i/FADE_FRAMES, 1f - (float)i/FADE_FRAMES, 1f - (float)i/FADE_FRAMES, 1f);
				yield return null;
			}
					yield return new WaitForFixedUpdate();
					yield return new WaitForSeconds(.5f);
					StartCoroutine (LoadAsync());
		}

		IEnumerator FadeIn()
		{
			// Stops once a fade-out starts.
			for (int i = 0; i < FADE_FRAMES && !animating; i++)
			{	
				// Brightness rises from 0 to (FADE_FRAMES-1)/FADE_FRAMES, so it stops just short
				// of full white.
				gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color((float)i/FADE_FRAMES, (float)i/FADE_FRAMES, (float)i/FADE_FRAMES, 1f);
				yield return null;
			}
			yield return new WaitForFixedUpdate();
		}

		/// <summary>
		/// Adds a 0.2 second delay before Update triggers the load.
		/// </summary>
		IEnumerator LoadAsync()
		{	
			readyToLoad = false;
			yield return new WaitForSeconds(.2f);
			readyToLoad = true;
		}
}
