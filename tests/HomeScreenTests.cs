/*
 * Tests for the home screen's level buttons, lock overlays, intro crash, scene reset, hiding
 * helper and brake-zone gizmos. Each test first calls Host.Open, which resets the engine and the
 * shared Constant progress fields, then builds only the objects it needs. After one Engine.Step
 * the controllers have applied their level rules, and the test presses buttons or advances time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class HomeScreenTests {

	/// <summary>
	/// Builds a button object with a Button, its controller and a child Text for the number.
	/// IsHighLevel is always the opposite of small, so exactly one of the two flags is set.
	/// </summary>
	static LevelButtonController LevelButton (int level, bool small) {
		var button = Obj ("level " + level);
		button.AddComponent<Button> ();
		var controller = button.AddComponent<LevelButtonController> ();
		controller.level = level;
		controller.IsSmallLevel = small;
		controller.IsHighLevel = !small;
		controller.LevelText = Obj ("number", button).AddComponent<Text> ();
		return controller;
	}

	[Fact]
	public void OpenLevelButtonChoosesTheLevelAndOpensTheVehiclePanel () {
		Host.Open ("HomeScreen");
		var sound = Sound ();
		var menu = Menu ();
		// With currentLevel at 2, small level 2 counts as reached, so its button starts
		// interactable.
		Constant.currentLevel = 2;
		var button = LevelButton (2, true);
		Engine.Step ();
		Assert.True (button.GetComponent<Button> ().interactable);
		button.OnPlayPressed ();
		// Exactly one sound plays on a press; Single throws if none or several were played.
		Assert.Equal ("clip 0", sound.played.Single ().name);
		Assert.Equal (2, Constant.Selected_Level);
		Assert.False (menu.mainMenuPanel.activeSelf);
		Assert.True (menu.vehicleSelectionPanel.activeSelf);
	}

	// Small levels follow currentLevel; high levels NumberOfLeveUnlock below level 30, then
	// currentLevel, and show their number with it.
	[Theory]
	[InlineData (true, 1, 0, 2, false)]
	[InlineData (false, 5, 12, 12, true)]
	[InlineData (false, 30, 0, 30, true)]
	[InlineData (false, 30, 40, 31, false)]
	public void LevelButtonOpensByLevelRule (bool small, int current, int unlocked, int level, bool open) {
		Host.Open ("HomeScreen");
		Constant.currentLevel = current;
		Constant.NumberOfLeveUnlock = unlocked;
		var button = LevelButton (level, small);
		Engine.Step ();
		Assert.Equal (open, button.GetComponent<Button> ().interactable);
		// A small level shows its number even while locked, so only a closed high level hides its
		// text.
		Assert.Equal (open || small, button.LevelText.gameObject.activeSelf);
	}

	/// <summary>
	/// Small is the default. A lock is high only when neither small nor medium is set.
	/// </summary>
	static LockedButtonController Lock (MainMenuScript menu, int level, bool small = true, bool medium = false) {
		var controller = Obj ("lock " + level).AddComponent<LockedButtonController> ();
		controller.level = level;
		controller.IsSmallLevel = small;
		controller.IsMediumLevel = medium;
		controller.IsHighLevel = !small && !medium;
		controller.menu = menu;
		return controller;
	}

	[Fact]
	public void NextLevelLockOffersTheUnlockAndYesOpensIt () {
		Host.Open ("HomeScreen");
		var menu = Menu ();
		Constant.currentLevel = 3;
		var open = Lock (menu, 3);
		var next = Lock (menu, 4);
		// With currentLevel 3, lock 3 is hidden, lock 4 is the next one and lock 6 is two levels
		// further.
		var far = Lock (menu, 6);
		Engine.Step ();
		Assert.False (open.gameObject.activeSelf);
		Assert.True (next.gameObject.activeSelf && far.gameObject.activeSelf);
		// A lock beyond the next level does not open the unlock panel.
		far.OnLockedPressed ();
		Assert.False (menu.unlockPanel.activeSelf);
		next.OnLockedPressed ();
		Assert.True (menu.unlockPanel.activeSelf);
		// Declining leaves both the lock and currentLevel unchanged, so the same lock can be
		// pressed again.
		menu.OnUnlockNoPressed ();
		Assert.False (menu.unlockPanel.activeSelf);
		Assert.True (next.gameObject.activeSelf);
		Assert.Equal (3, Constant.currentLevel);
		next.OnLockedPressed ();
		menu.OnUnlockYesPressed ();
		Assert.Equal (4, Constant.currentLevel);
		Assert.False (menu.unlockPanel.activeSelf || next.gameObject.activeSelf);
	}

	// Medium locks follow NumberOfLeveUnlock below level 20 and high ones below 30, then
	// currentLevel.
	[Theory]
	[InlineData (true, 1, 15, 15, false)]
	[InlineData (true, 20, 40, 21, true)]
	[InlineData (false, 1, 25, 25, false)]
	[InlineData (false, 30, 40, 31, true)]
	public void LockShowsByLevelRule (bool medium, int current, int unlocked, int level, bool shown) {
		Host.Open ("HomeScreen");
		Constant.currentLevel = current;
		Constant.NumberOfLeveUnlock = unlocked;
		var locked = Lock (Menu (), level, false, medium);
		Engine.Step ();
		Assert.Equal (shown, locked.gameObject.activeSelf);
	}

	// A medium lock moves up by 10 past level 10, a high one by 20 past level 20, each once.
	[Theory]
	[InlineData (true, 14, 5)]
	[InlineData (false, 24, 5)]
	public void LockOffsetsItsLevelOnce (bool medium, int current, int level) {
		Host.Open ("HomeScreen");
		var menu = Menu ();
		Constant.currentLevel = current;
		var locked = Lock (menu, level, false, medium);
		Engine.Step ();
		// Example: a medium lock at level 5 with currentLevel 14 becomes 15, the next level, so
		// the press opens the panel. A second press must not add another 10, so the level stays at
		// 15. A high lock at level 5 with currentLevel 24 becomes 25 in the same way.
		locked.OnLockedPressed ();
		Assert.True (menu.unlockPanel.activeSelf);
		menu.OnUnlockNoPressed ();
		locked.OnLockedPressed ();
		Assert.Equal (current + 1, locked.level);
	}

	[Fact]
	public void FirstCrashStopsTheCarAndTurnsTheCameraThreeSecondsLater () {
		Host.Open ("HomeScreen");
		Home ();
		var ai = intro.GetComponent<RCC_AICarController> ();
		Engine.Step ();
		// Only the first collision acts. It disables the AI and lowers the minimum engine pitch to
		// 0.35.
		intro.gameObject.SendMessage ("OnCollisionEnter", new Collision (intro.AnotherCar));
		Assert.False (ai.enabled);
		Assert.Equal (0.35f, intro.GetComponent<RCC_CarControllerV3> ().minEngineSoundPitch);
		// At 2.9 seconds the camera is still on the intro car; by 3.1 seconds it has moved to the
		// other car.
		Engine.Run (2.9f);
		Assert.Equal (intro.transform.position, Camera.main.transform.position);
		Engine.Run (0.2f);
		Assert.Equal (intro.AnotherCar.transform.position, Camera.main.transform.position);
		ai.enabled = true;
		intro.gameObject.SendMessage ("OnCollisionEnter", new Collision (intro.AnotherCar));
		Assert.True (ai.enabled);
	}

	[Fact]
	public void NextFromTheCompleteDialogSkipsTheIntro () {
		// Scene 0 is gameplay, so LoadScene (0) starts there. Next on the HUD then leads through
		// loading to the home screen.
		Host.Open (("GameplayScreen", Host.Gameplay), ("LoadingScreen", Scenes.Loading), ("HomeScreen", Home));
		SceneManager.LoadScene (0);
		Engine.Step ();
		hud.OnNextPressed ();
		Engine.Run (0.4f);
		Assert.Equal ("HomeScreen", Application.loadedLevelName);
		// The intro's after-crash state is set directly: the AI is off, the other car is inactive
		// and the camera is already on it.
		Assert.False (intro.GetComponent<RCC_AICarController> ().enabled || intro.AnotherCar.activeSelf);
		Assert.Equal (0.35f, intro.GetComponent<RCC_CarControllerV3> ().minEngineSoundPitch);
		Assert.True (GameObject.FindGameObjectWithTag ("Menu").GetComponentInChildren<Animator> ().enabled);
		Assert.Equal (intro.AnotherCar.transform.position, Camera.main.transform.position);
	}

	[Fact]
	public void ReleasingRReloadsTheSceneOnce () {
		GameObject made = null;
		// The lambda runs on each load of the track, so made always holds the newest reset object.
		Host.Open (("Track", () => (made = Obj ("reset")).AddComponent<RCCResetScene> ()));
		SceneManager.LoadScene (0);
		Engine.Step ();
		var first = made;
		Input.Release (KeyCode.R);
		Engine.Run (0.2f);
		// Unity objects compare false once destroyed, so the first object is gone after the
		// reload.
		Assert.False (first);
		Assert.True (made);
		first = made;
		Engine.Run (0.2f);
		// With the key no longer released, no second reload happens.
		Assert.Same (first, made);
	}

	[Fact]
	public void HideDeactivatesTheObjectAndStopsItsScripts () {
		Host.Open ("HomeScreen");
		var timer = Obj ("timer").AddComponent<CountUp> ();
		Engine.Step ();
		timer.gameObject.AddComponent<Dieactivate> ().activefalse ();
		Engine.Run (1);
		Assert.False (timer.gameObject.activeSelf);
		// The timer's count is expected to stay at 0.1 (to four decimals) after hiding, not reach
		// one second.
		Assert.Equal (0.1f, timer.countUp, 4);
	}

	[Fact]
	public void EachBrakeZoneIsDrawnAsATranslucentRedCubeInItsOwnSpace () {
		Host.Open ("Track");
		var container = Obj ("zones").AddComponent<RCC_AIBrakeZonesContainer> ();
		var zone = Obj ("zone", container.gameObject);
		zone.AddComponent<RCC_AIBrakeZone> ();
		zone.AddComponent<BoxCollider> ().size = new Vector3 (4, 1, 8);
		zone.transform.position = new Vector3 (1, 2, 3);
		zone.transform.localScale = new Vector3 (2, 1, 1);
		container.brakeZones.Add (zone.transform);
		Engine.DrawGizmos ();
		// The gizmo uses the zone's local-to-world matrix with a zero center and the collider's
		// unscaled size. The 2× scale therefore comes from the matrix, not from the size.
		Assert.Equal ((zone.transform.localToWorldMatrix, new Color (1, 0, 0, .25f), Vector3.zero, new Vector3 (4, 1, 8)), Gizmos.cubes.Single ());
	}
}
