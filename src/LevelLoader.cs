/*
 * Spawns the selected level's prefab and places the player at its start point, with Selected_Level
 * counted from 1.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	public Transform[] levelsArray;
	public Vector3[] PlayerPOs;
    public GamePlayHud menu;

    /// <summary>
    /// Holds the first LevelLoader to wake, which HealthScript reads in Start for the HUD.
    /// </summary>
    public static LevelLoader instance=null;

	void Awake () {

		if (instance == null) {

			instance = this;

		}
		Instantiate (levelsArray[Constant.Selected_Level-1], Vector3.zero, Quaternion.identity);

	}

	void Start()
	{	
		GameObject.FindGameObjectWithTag("Player").transform.position=PlayerPOs[Constant.Selected_Level-1];
    }

}
