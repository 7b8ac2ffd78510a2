/*
 * Drives the game's scripts frame by frame with Engine.Step and Engine.Run and checks the objects
 * they switch. Each test opens a scene through Host and builds its objects with the Scenes
 * helpers. It then runs one Step so that Awake and Start fire. After that it acts through damage,
 * button or collision calls and advances the simulated clock to reach timed results. Constant's
 * fields are static, so tests set the ones they read, as the wave tests do with
 * EnemyTaskLevelBase.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class GameplayTests {

	/// <summary>
	/// The home screen needs only the menu here. Awake sets MainMenuScript.instance and play queues
	/// the loading screen. Within 0.3 s of simulated time the loading scene has opened the gameplay
	/// scene.
	/// </summary>
	[Fact]
	public void PlayLoadsTheChosenLevelThroughTheLoadingScene () {
		Host.Open (("HomeScreen", () => Menu ()), ("LoadingScreen", Scenes.Loading), ("GameplayScreen", Host.Gameplay));
		SceneManager.LoadScene (0);
		Engine.Step ();
		Constant.Selected_Level = 2;
		MainMenuScript.instance.OnPlayPressed ();
		Engine.Step ();
		Assert.Equal ("LoadingScreen", Application.loadedLevelName);
		Engine.Run (0.3f);
		Assert.Equal ("GameplayScreen", Application.loadedLevelName);
		Assert.Equal ("level 2", GameObject.FindGameObjectWithTag ("Level").name);
		// Scenes.Gameplay places spawn point i at (0, i + 1, 0), so the second level's point is
		// (0, 2, 0).
		Assert.Equal (new Vector3 (0, 2, 0), player.transform.position);
	}

	/// <summary>
	/// Builds a LevelBaseTask with one enemy per wave and waves - 1 garage cars. Each garage car
	/// holds a disabled enemy (HealthScript and EnemyDamage off) and a ramp as its children 0 and
	/// 1.
	/// </summary>
	static LevelBaseTask Waves (int waves) {
		Host.Open ("GameplayScreen");
		Host.Gameplay ();
		var task = Obj ("task").AddComponent<LevelBaseTask> ();
		task.EnemyWaves = waves;
		task.WaveTask = Enumerable.Repeat (1, waves).ToArray ();
		task.BackCamera = Obj ("back camera", active: false);
		task.GarageCamera = Obj ("garage camera", active: false);
		task.GarageDoorAnimation = Obj ("door").AddComponent<Animator> ();
		task.GarageDoorAnimation.enabled = false;
		task.CarAnimation = new GameObject [waves - 1];
		for (int i = 0; i < waves - 1; i++) {
			task.CarAnimation [i] = Obj ("garage car", active: false);
			var enemy = Car ("Enemy", task.CarAnimation [i]);
			enemy.enabled = enemy.GetComponent<EnemyDamage> ().enabled = false;
			Obj ("ramp", task.CarAnimation [i]);
		}
		// The second carsWave2 slot is null so that GarageBringsInTheWaveCarsByLevel can fill it
		// or leave it empty.
		task.carsWave2 = new [] { Obj ("wave 2 car", active: false), null };
		task.carsWave3 = new [] { Obj ("wave 3 car", active: false) };
		return task;
	}

	[Fact]
	public void ClearedWavesPlayTheGarageSceneThenTheLastOpensTheCompleteDialog () {
		var task = Waves (2);
		var first = Car ("Enemy");
		Engine.Step ();
		Assert.Equal (1, Constant.EnemyTaskLevelBase);
		first.Damage (101);
		// The timings add up as follows. The garage cut is on 1.1 s after the kill, the door opens
		// by 4.1 s and play resumes by 7.5 s. By then the garage enemy is enabled, its ramp (child
		// 1) is hidden and the first carsWave2 car is shown.
		Engine.Run (1.1f);
		Assert.Equal (1, Constant.EnemyTaskLevelBase);
		Assert.False (hud.gameObject.activeSelf);
		Assert.False (task.MainCamera.activeSelf);
		Assert.True (task.GarageCamera.activeSelf && task.CarAnimation [0].activeSelf);
		Engine.Run (3);
		Assert.True (task.GarageDoorAnimation.enabled);
		Engine.Run (3.4f);
		Assert.True (hud.gameObject.activeSelf && task.MainCamera.activeSelf);
		Assert.False (task.GarageCamera.activeSelf);
		var second = task.CarAnimation [0].transform.GetChild (0).GetComponent<HealthScript> ();
		Assert.True (second.enabled && second.GetComponent<EnemyDamage> ().enabled);
		Assert.False (task.CarAnimation [0].transform.GetChild (1).gameObject.activeSelf);
		Assert.True (task.carsWave2 [0].activeSelf);
		Assert.False (hud.LevelCompletePanel.activeSelf);
		second.Damage (101);
		Engine.Step ();
		Assert.True (hud.LevelCompletePanel.activeSelf);
		Assert.True (hud.Timer.stopTimerOnLevelComplete);
		// With Selected_Level at 1, ShowLevelCompleteDialog raises currentLevel to 2.
		Assert.Equal (2, Constant.currentLevel);
		// Hiding the panel and running on checks that the complete dialog does not open a second
		// time.
		hud.LevelCompletePanel.SetActive (false);
		Engine.Run (1);
		Assert.False (hud.LevelCompletePanel.activeSelf);
	}

	// Levels up to 5 bring in carsWave2, skipping empty slots; higher levels carsWave2 with two
	// waves left and carsWave3 with one.
	[Theory]
	[InlineData (5, false)]
	[InlineData (6, true)]
	public void GarageBringsInTheWaveCarsByLevel (int level, bool wave3) {
		var task = Waves (3);
		// Only levels above 5 get a second carsWave2 car. At level 5 the null slot checks that
		// empty slots are skipped.
		task.carsWave2 [1] = level > 5 ? Obj ("second wave 2 car", active: false) : null;
		Constant.Selected_Level = level;
		Engine.Step ();
		// Zeroing the counter ends the wave directly. Each 9 s run is longer than the 7.5 s the
		// garage sequence took in the previous test.
		Constant.EnemyTaskLevelBase = 0;
		Engine.Run (9);
		Assert.True (task.carsWave2.All (car => car == null || car.activeSelf));
		Assert.False (task.carsWave3 [0].activeSelf);
		Constant.EnemyTaskLevelBase = 0;
		Engine.Run (9);
		Assert.Equal (wave3, task.carsWave3 [0].activeSelf);
	}

	/// <summary>
	/// The asserts expect garage car wave % 4 and enemy prefabs 2 × wave % 8 and 2 × wave % 8 + 1,
	/// placed at EnemyCarPos. For wave 4 that is garage car 0 with enemies 0 and 1; for wave 3 it
	/// is enemies 6 and 7.
	/// </summary>
	[Fact]
	public void FreeModeCyclesWavesAndBringsInTwoEnemiesAfterTheGarage () {
		Host.Open ("GameplayScreen");
		Host.Gameplay ();
		var free = Obj ("free mode").AddComponent<FreeModeScript> ();
		free.EnemyWaves = 2;
		free.WaveTask = new [] { 1, 1, 1, 1, 1 };
		free.BackCamera = Obj ("back camera", active: false);
		free.GarageCamera = Obj ("garage camera", active: false);
		free.GarageCameraAnimation = free.GarageCamera.AddComponent<Animation> ();
		free.CarAnimation = Enumerable.Range (0, 4).Select (i => Obj ("garage car " + i, active: false)).ToArray ();
		// Prefab takes the eight enemies out of Engine.objects, so the name search at each wave
		// finds only copies placed in the scene.
		free.EnemyCars = Enumerable.Range (0, 8).Select (i => Engine.Prefab (Car ("Enemy").gameObject)).ToArray ();
		for (int i = 0; i < 8; i++)
			free.EnemyCars [i].name = "enemy " + i;
		free.EnemyCarPos = new [] { new Vector3 (10, 0, 0), new Vector3 (20, 0, 0) };
		Engine.Step ();
		player.Damage (50);
		var sound = GameObject.FindGameObjectWithTag ("Sound").GetComponent<AudioSource> ();
		for (int wave = 0; wave < 5; wave++) {
			Constant.EnemyTaskLevelBase = 0;
			Engine.Run (4.2f);
			Assert.True (free.GarageCamera.activeSelf && free.GarageCameraAnimation.isPlaying);
			Assert.True (free.CarAnimation [wave % 4].activeSelf);
			// clip 43 is the last of the 44 clips that Scenes.Sound makes.
			Assert.Equal ("clip 43", sound.played.Last ().name);
			Engine.Run (10);
			Assert.False (free.GarageCamera.activeSelf || free.CarAnimation [wave % 4].activeSelf);
			var enemies = Engine.objects.Where (o => o.name.StartsWith ("enemy")).TakeLast (2).ToArray ();
			Assert.Equal (new [] { "enemy " + (2 * wave % 8), "enemy " + (2 * wave % 8 + 1) }, enemies.Select (o => o.name));
			Assert.Equal (free.EnemyCarPos, enemies.Select (o => o.transform.position));
			// 65 is 100 - 50 + 15, the same 15-point step UpdateHealth takes in
			// RespawnHealAndBackCamera.
			if (wave == 0)
				Assert.Equal (65, player.currentHealth);
		}
	}

	/// <summary>
	/// The car starts at 100 health. 25 damage scales the bar's z to 0.75, 50 in total shows smoke,
	/// and 100 counts the kill once (2 to 1). Damage after that counts nothing. The wreck shows
	/// within 0.4 s and the car is gone by 3.4 s.
	/// </summary>
	[Fact]
	public void EnemyAtZeroCountsOnceAndLeavesAWreck () {
		Host.Open ("GameplayScreen");
		Host.Gameplay ();
		var enemy = Car ("Enemy");
		Engine.Step ();
		Constant.EnemyTaskLevelBase = 2;
		enemy.Damage (25);
		Assert.Equal (0.75f, enemy.HealthBar.transform.localScale.z);
		Assert.False (enemy.SmokeParticle.activeSelf);
		enemy.Damage (25);
		Assert.True (enemy.SmokeParticle.activeSelf);
		enemy.Damage (50);
		Assert.Equal (1, Constant.EnemyTaskLevelBase);
		enemy.Damage (10);
		Assert.Equal (1, Constant.EnemyTaskLevelBase);
		Assert.False (enemy.HealthBar.activeSelf || enemy.Wheel.activeSelf || enemy.enabled);
		Assert.False (enemy.GetComponent<RCC_CarControllerV3> ().enabled || enemy.GetComponent<RCC_AICarController> ().enabled || enemy.GetComponent<EnemyDamage> ().enabled);
		Engine.Run (0.4f);
		Assert.False (enemy.NotDestroyedObjects.activeSelf);
		Assert.True (enemy.destroyedObjects.activeSelf);
		Assert.True (enemy.gameObject);
		Engine.Run (3);
		// gameObject tests false once the engine has destroyed it, through Object's bool
		// conversion.
		Assert.False (enemy.gameObject);
	}

	/// <summary>
	/// The player reports to the HUD. 60 damage leaves a 0.4 fill and smoke, and 100 opens the
	/// failed dialog. A further hit does not reopen it. Unlike an enemy's, the wreck stays in the
	/// scene after 4 s.
	/// </summary>
	[Fact]
	public void PlayerAtZeroOpensTheFailedDialogOnceAndKeepsTheWreck () {
		Host.Open ("GameplayScreen");
		Host.Gameplay ();
		Engine.Step ();
		player.Damage (60);
		Assert.Equal (0.4f, hud.HealthBar.fillAmount, 4);
		Assert.True (player.SmokeParticle.activeSelf);
		player.Damage (40);
		Assert.True (hud.FailedPanel.activeSelf);
		hud.FailedPanel.SetActive (false);
		player.Damage (5);
		Assert.False (hud.FailedPanel.activeSelf);
		Engine.Run (4);
		Assert.True (player.destroyedObjects.activeSelf);
		Assert.True (player.gameObject);
	}

	/// <summary>
	/// Here the same car is on the home screen with no gameplay HUD built, and 101 damage removes
	/// it within 3.4 s.
	/// </summary>
	[Fact]
	public void PlayerBelowZeroOnTheHomeScreenIsDestroyed () {
		Host.Open ("HomeScreen");
		var player = Car ("Player");
		Engine.Step ();
		player.Damage (101);
		Engine.Run (3.4f);
		Assert.False (player.gameObject);
	}

	/// <summary>
	/// Respawn after death restores 50 health, a 0.5 bar, the intact body, an upright rotation and
	/// a position raised by 3 (y from 2 to 5). UpdateHealth then adds 15 (50 to 65) and stops at
	/// 100 (90 to 100).
	/// </summary>
	[Fact]
	public void RespawnHealAndBackCamera () {
		Host.Open ("GameplayScreen");
		Host.Gameplay ();
		Engine.Step ();
		player.transform.position = new Vector3 (1, 2, 3);
		player.transform.rotation = new Quaternion (0, 1, 0, 0);
		player.Damage (101);
		Engine.Run (1);
		player.reSpawnPlayerCar ();
		Assert.Equal (50, player.currentHealth);
		Assert.Equal (0.5f, hud.HealthBar.fillAmount);
		Assert.True (player.NotDestroyedObjects.activeSelf);
		Assert.False (player.destroyedObjects.activeSelf || player.SmokeParticle.activeSelf);
		Assert.Equal (Quaternion.identity, player.transform.rotation);
		Assert.Equal (new Vector3 (1, 5, 3), player.transform.position);
		player.UpdateHealth ();
		Assert.Equal (65, player.currentHealth);
		Assert.Equal (0.65f, hud.HealthBar.fillAmount);
		player.currentHealth = 90;
		player.UpdateHealth ();
		Assert.Equal (100, player.currentHealth);
		// Each OnBackCamera call flips the back camera and sets the radar the other way.
		player.OnBackCamera ();
		Assert.True (player.BackCameraObject.activeSelf);
		Assert.False (player.GetComponent<RadarSystem> ().enabled);
		player.OnBackCamera ();
		Assert.False (player.BackCameraObject.activeSelf);
		Assert.True (player.GetComponent<RadarSystem> ().enabled);
	}

	/// <summary>
	/// The drum's two hits cost the enemy 10 in all and show its explosion. The box breaks within
	/// 0.3 s, and a hit on its pieces costs the player 5. After 7 s more the pieces are hidden, and
	/// a hit still costs 5.
	/// </summary>
	[Fact]
	public void PropsDamageCarsAndBreak () {
		Host.Open ("GameplayScreen");
		Host.Gameplay ();
		var enemy = Car ("Enemy");
		var drum = Obj ("drum", tag: "Drum").AddComponent<ProbesDamage> ();
		drum.Explosion = Obj ("explosion", drum.gameObject, active: false);
		var box = Obj ("box", tag: "WoodBox");
		var pieces = Obj ("pieces", box, active: false);
		var whole = Obj ("whole", box);
		box.AddComponent<ProbesDamage> ();
		Engine.Step ();
		drum.gameObject.SendMessage ("OnCollisionEnter", new Collision (enemy.gameObject));
		drum.gameObject.SendMessage ("OnCollisionEnter", new Collision (enemy.gameObject));
		Assert.Equal (90, enemy.currentHealth);
		Assert.True (drum.Explosion.activeSelf);
		box.SendMessage ("OnCollisionEnter", new Collision (player.gameObject));
		Engine.Run (0.3f);
		Assert.False (whole.activeSelf);
		Assert.True (pieces.activeSelf);
		box.SendMessage ("OnCollisionEnter", new Collision (player.gameObject));
		Assert.Equal (95, player.currentHealth);
		Engine.Run (7);
		Assert.False (pieces.activeSelf);
		box.SendMessage ("OnCollisionEnter", new Collision (player.gameObject));
		Assert.Equal (90, player.currentHealth);
	}

	/// <summary>
	/// Two seconds of play add 2 to the saved 100, and StopTimer posts the new 102 to the
	/// leaderboard. Once the record is cleared, another second posts nothing, so the score goes out
	/// once.
	/// </summary>
	[Fact]
	public void PlayTimeIsAddedToTheSavedScoreAndPostedOnce () {
		Host.Open ("GameplayScreen");
		PlayerPrefs.SetFloat ("finalScore", 100);
		var timer = Obj ("timer").AddComponent<CountUp> ();
		Engine.Run (2);
		timer.StopTimer ();
		Engine.Run (1);
		var sent = KTGameCenter.SharedCenter ().sent;
		Assert.Equal (102, PlayerPrefs.GetFloat ("finalScore"), 3);
		Assert.Equal (102, sent ["MonsterTruckDestructionLeaderboard"], 3);
		sent.Clear ();
		Engine.Run (1);
		Assert.Empty (sent);
	}

	// Each tier reached posts 100; the others post whole percent, truncated.
	[Theory]
	[InlineData (300, 50, 16, 5, 1)]
	[InlineData (900, 100, 50, 16, 5)]
	[InlineData (2000, 100, 100, 37, 11)]
	[InlineData (6000, 100, 100, 100, 33)]
	[InlineData (20000, 100, 100, 100, 100)]
	public void AchievementTiers (float saved, int rookie, int talented, int competent, int master) {
		Host.Open ("GameplayScreen");
		PlayerPrefs.SetFloat ("finalScore", saved);
		var timer = Obj ("timer").AddComponent<CountUp> ();
		Engine.Step ();
		timer.StopTimer ();
		Engine.Step ();
		var sent = KTGameCenter.SharedCenter ().sent;
		Assert.Equal (new float [] { rookie, talented, competent, master },
			new [] { "Rookie", "Talented", "Competent", "Master" }.Select (tier => sent ["MonsterTruckDestruction" + tier + "Annihilator"]));
	}
}
