using UnityEngine;

/// <summary>
/// Tagged "Sound": plays the game's clips by index on its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip[] clips;

	public void PlaySound (int index) {
		GetComponent<AudioSource> ().PlayOneShot (clips [index]);
	}
}
