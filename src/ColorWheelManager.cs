using UnityEngine;
using UnityEngine.SceneManagement;

public class ColorWheelManager : MonoBehaviour
{
    void Start ()
		{
    }

    // Update is called once per frame
    void Update ()
		{
        // Button 1 on any pad returns to MainMenu.
        if (Input.GetKeyDown(KeyCode.JoystickButton1))
				{
						SceneManager.LoadScene("MainMenu");
				}
    }
}
