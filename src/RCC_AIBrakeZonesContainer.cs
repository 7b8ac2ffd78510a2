/*
 * Holds brake-zone transforms and, in the Scene view, draws each zone's BoxCollider as a
 * translucent red box. Every listed transform needs a BoxCollider.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

	public List<Transform> brakeZones = new List<Transform> ();

	void OnDrawGizmos(){

		for (int i = 0; i < brakeZones.Count; i++) {

			// Drawing in local space at the origin makes the box follow the zone's position,
			// rotation and scale.
			Gizmos.matrix = brakeZones [i].transform.localToWorldMatrix;
			Gizmos.color = new Color (1f, 0f, 0f, .25f);
			Vector3 boxDimension = brakeZones [i].GetComponent<BoxCollider> ().size;
			Gizmos.DrawCube (Vector3.zero, boxDimension);

		}

	}

}
