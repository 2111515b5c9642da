using UnityEngine;

public class DestroyUICrown : MonoBehaviour
{
    public bool isDestroyed;
    // Use this for initialization
    void Start ()
		{          
			isDestroyed = false;
    }

    // Update is called once per frame
    void Update ()
		{
    }

        void OnTriggerEnter2D(Collider2D col) 
        {
                  // Only a collider tagged Player removes the first child, and isDestroyed must
                  // still be false.
                  if (col.gameObject.tag == "Player" && (!isDestroyed))
                  {
                        // Set once the crown is gone, so a later player does not reach for a child.
                        Object.Destroy(transform.GetChild (0).gameObject);
                        isDestroyed = true;
                  }
        }

}
