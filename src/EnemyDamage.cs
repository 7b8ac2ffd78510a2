using UnityEngine;

/// <summary>
/// Only switched on and off, with the enemy car's HealthScript.
/// </summary>
public class EnemyDamage : MonoBehaviour {
}
