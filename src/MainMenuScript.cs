/*
 * Runs the home screen: Awake publishes the component through the static instance, the unlock
 * dialog keeps a callback that the yes button runs after raising currentLevel, and play names the
 * gameplay scene as the loading scene's target.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The home screen canvas: its panels, the unlock dialog and the play button.
/// </summary>
public class MainMenuScript : MonoBehaviour {

	public static MainMenuScript instance;

	public GameObject mainMenuPanel;
	public GameObject vehicleSelectionPanel;
	public GameObject unlockPanel;
	Action onUnlock;

	void Awake () {
		instance = this;
	}

	public void ShowNextLevelUnlockDialog (Action unlocked) {
		onUnlock = unlocked;
		unlockPanel.SetActive (true);
	}

	public void OnUnlockYesPressed () {
		Constant.currentLevel++;
		unlockPanel.SetActive (false);
		// ShowNextLevelUnlockDialog must have run first, or onUnlock is null here.
		onUnlock ();
	}

	public void OnUnlockNoPressed () {
		unlockPanel.SetActive (false);
	}

	public void OnPlayPressed () {
		Constant.CurrentScene = Constant.GameplayScreen;
		SceneManager.LoadScene (Constant.LoadingScreen);
	}
}
