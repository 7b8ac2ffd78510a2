using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The gameplay HUD canvas, tagged "Menu": health bar, failed and complete dialogs.
/// </summary>
public class GamePlayHud : MonoBehaviour {

	public Image HealthBar;
	public GameObject FailedPanel;
	public GameObject LevelCompletePanel;
	public CountUp Timer;

	public void UpdateHeealth (float fraction) {
		HealthBar.fillAmount = fraction;
	}

	public void ShowFailedDialog () {
		FailedPanel.SetActive (true);
	}

	public void ShowLevelCompleteDialog () {
		LevelCompletePanel.SetActive (true);
		Timer.StopTimer ();
		// Opens the level after the one just played.
		if (Constant.currentLevel < Constant.Selected_Level + 1) {
			Constant.currentLevel = Constant.Selected_Level + 1;
		}
	}

	public void OnNextPressed () {
		Constant.Isnext = true;
		Constant.CurrentScene = Constant.HomeScreen;
		SceneManager.LoadScene (Constant.LoadingScreen);
	}
}
