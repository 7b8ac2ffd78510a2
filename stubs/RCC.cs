// Stand-in for the car physics asset's two controllers: plain components with the one setting
// src/ changes; no driving or physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public float minEngineSoundPitch = 1f;
}

public class RCC_AICarController : MonoBehaviour { }
