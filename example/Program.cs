// The start: does the engine's part for one round on the stand-in, through the game's own
// components, and prints the log as it goes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program {

	static void Main () {
		// The order of the build list matters. Index 0 is the home screen, which Reset makes the
		// active, empty scene. The gameplay entry builds a fresh level 1 prefab each time that
		// scene loads.
		Engine.Reset ((Constant.HomeScreen, Scenes.Home), (Constant.LoadingScreen, Scenes.Loading), (Constant.GameplayScreen, () => Scenes.Gameplay (Scenes.Level ())));
		// The load is only queued here. The Step that follows applies it, fills the home screen
		// and runs Awake and Start.
		SceneManager.LoadScene (Constant.HomeScreen);
		Engine.Step ();
		Debug.Log ("== Home screen: the intro car crashes");
		// The crash arrives as the OnCollisionEnter message a physics engine would send, with the
		// other car as the thing hit.
		Scenes.intro.gameObject.SendMessage ("OnCollisionEnter", new Collision (Scenes.intro.AnotherCar));
		Engine.Run (3.2f);
		Debug.Log ("AI driving: " + Scenes.intro.GetComponent<RCC_AICarController> ().enabled + "; camera at " + Camera.main.transform.position);
		Debug.Log ("== Level 1's button, then play");
		Scenes.levelButton.OnPlayPressed ();
		// MainMenuScript's Awake set instance during the first Step.
		MainMenuScript.instance.OnPlayPressed ();
		// This Step applies the queued load, so the loading scene is active before the 0.3 s run.
		Engine.Step ();
		Debug.Log ("Scene: " + Application.loadedLevelName);
		Engine.Run (0.3f);
		Debug.Log ("Scene: " + Application.loadedLevelName + "; player at " + Scenes.player.transform.position);
		// Collected once. Prefab took the level prefab's objects out of Engine.objects, so only
		// props created after it are found.
		var props = Engine.objects.Select (o => o.GetComponent<ProbesDamage> ()).Where (p => p != null).ToArray ();
		// Each pass hits the first active enemy whose HealthScript is enabled, alternating the
		// props by hit % props.Length, then runs half a second. More than 200 passes throws
		// instead of looping for ever.
		for (int hit = 0; !Scenes.hud.LevelCompletePanel.activeSelf; hit++) {
			if (hit > 200)
				throw new InvalidOperationException ("the waves were not cleared");
			var enemy = Engine.objects.FirstOrDefault (o => o.CompareTag ("Enemy") && o.activeInHierarchy && o.GetComponent<HealthScript> ().enabled);
			if (enemy) {
				var prop = props [hit % props.Length];
				prop.gameObject.SendMessage ("OnCollisionEnter", new Collision (enemy));
				Debug.Log (prop.gameObject.name + " hits " + enemy.name + ": health " + enemy.GetComponent<HealthScript> ().currentHealth + ", enemies left in the wave " + Constant.EnemyTaskLevelBase);
			}
			Engine.Run (0.5f);
		}
		Debug.Log ("== Level complete; level " + Constant.currentLevel + " is open. Next:");
		Scenes.hud.OnNextPressed ();
		Engine.Run (0.5f);
		Debug.Log ("Scene: " + Application.loadedLevelName + "; intro skipped: " + !Scenes.intro.AnotherCar.activeSelf + "; camera at " + Camera.main.transform.position);
	}
}
