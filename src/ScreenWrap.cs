/*
 * Wraps the object horizontally: once its x passes WidthMax it jumps to WidthMin, and past
 * WidthMin it jumps to WidthMax, keeping y and z unchanged.
 */
using UnityEngine;

public class ScreenWrap : MonoBehaviour {
    [SerializeField]
    private float WidthMax;
    [SerializeField]
    private float WidthMin;

    private Transform trans;
	
	void Start () {
        trans = gameObject.transform;
	}
	
	void Update ()
    {
        if(trans.position.x > WidthMax)
        {
            trans.position = new Vector3(WidthMin, trans.position.y, trans.position.z);
        }

        if (trans.position.x < WidthMin)
        {
            trans.position = new Vector3(WidthMax, trans.position.y, trans.position.z);
        }
    }
}
