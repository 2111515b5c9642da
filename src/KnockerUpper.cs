/*
 * Passes its two inspector-set prefabs to InputManager at Start, creating the manager if needed.
 */
using UnityEngine;

public class KnockerUpper : MonoBehaviour
{
	[SerializeField] GameObject controllerPrefab;
	[SerializeField] GameObject playerPrefab;
	void Start ()
	{
			InputManager.WakeUp(controllerPrefab, playerPrefab);
	}

	void Update ()
	{
			
	}
}
