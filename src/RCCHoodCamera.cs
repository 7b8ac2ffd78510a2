/*
 * A component whose Start and Update methods are both empty, so it does nothing.
 */
using UnityEngine;

public class RCCHoodCamera : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
