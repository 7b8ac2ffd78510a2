using UnityEngine;

/// <summary>
/// The home screen's main camera: keeps its offset to the target it follows.
/// </summary>
public class SmoothFollowMainMenu : MonoBehaviour {

	public Transform[] targets;
	public Vector3 offset;
	int current;

	void Update () {
		transform.position = targets [current].position + offset;
	}

	public void switchTarget () {
		current = 1;
	}
}
