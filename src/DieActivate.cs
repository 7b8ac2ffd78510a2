/*
 * Deactivates the GameObject it is attached to whenever activefalse is called.
 */
using UnityEngine;

public class Dieactivate : MonoBehaviour {

	public void activefalse()
	{
		gameObject.SetActive(false);
	}
}
