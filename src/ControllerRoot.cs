using UnityEngine;

public class ControllerRoot : MonoBehaviour
{

		void Awake() {
                  // Keeps this object and its children alive across scene loads.
                  DontDestroyOnLoad (this.gameObject);     
    }
    // Use this for initialization
    void Start ()
		{        


    }

    // Update is called once per frame
    void Update ()
		{
				
    }
}
