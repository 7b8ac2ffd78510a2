using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Opens a clean engine and game state for each test; the objects come from the start's scenes.
static class Host {

	public static void Open (params (string name, Action fill)[] buildList) {
		Engine.Reset (buildList);
		Constant.EnemyTaskLevelBase = Constant.NumberOfLeveUnlock = 0;
		Constant.Selected_Level = Constant.currentLevel = 1;
		Constant.Isnext = false;
	}

	public static void Open (string scene) { Open ((scene, null)); }

	// The gameplay scene with six empty levels.
	public static void Gameplay () {
		Scenes.Gameplay (Enumerable.Range (1, 6).Select (i => Scenes.Obj ("level " + i, tag: "Level")).ToArray ());
	}
}
