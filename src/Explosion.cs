using UnityEngine;

public class Explosion : MonoBehaviour
{
		/// <summary>
		/// Lifetime in seconds, counted down with frame time before self-destruction.
		/// </summary>
		float counter=0.75f;
    // Use this for initialization
    void Start ()
		{
				
    }

    // Update is called once per frame
    void Update ()
		{ 
				counter += -1.0f * Time.deltaTime;
				if (counter < 0.0f) 
				{
						Object.Destroy (this.gameObject);
				}
    }
}
