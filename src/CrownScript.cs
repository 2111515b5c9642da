using UnityEngine;

public class CrownScript : MonoBehaviour
{

		[SerializeField] GameObject child;

    // Use this for initialization
    void Start ()
		{
				
    }

    // Update is called once per frame
    void Update ()
		{
    }

		public void SetColor(Color newColor)
		{
				// Tints the child sprite rather than this object, so the serialized child must be
				// assigned.
				child.GetComponent<SpriteRenderer> ().color = newColor;
		}
}
