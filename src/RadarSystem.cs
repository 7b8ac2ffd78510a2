using UnityEngine;

/// <summary>
/// Only switched on and off, the other way from the back camera.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
