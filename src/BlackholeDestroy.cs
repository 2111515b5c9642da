using UnityEngine;

public class BlackholeDestroy : MonoBehaviour
{

		/// <summary>
		/// Lifetime in seconds; the object is destroyed on the first frame the countdown drops
		/// below zero.
		/// </summary>
		private float counter = 1.08f;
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
