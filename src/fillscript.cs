using UnityEngine;
using UnityEngine.UI;

public class fillscript : MonoBehaviour {

    [SerializeField]
    private Image myFill;
    float score; 

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Image.fillAmount is limited to 0 to 1, so a score above the target still shows a full meter.
    /// </summary>
    public void SetFill(float fill)
    {
        myFill.fillAmount = fill; 
    }
}
