// Stand-in for the game-centre plugin: keeps the last value sent per leaderboard or achievement
// id and logs it; no service is reached.
using System.Collections.Generic;
using UnityEngine;

public class KTGameCenter {
	static KTGameCenter center = new KTGameCenter ();
	public Dictionary<string, float> sent = new ();

	public static KTGameCenter SharedCenter () { return center; }
	public void SubmitFloatScore (float score, int context, string leaderboardId) { Send (leaderboardId, score); }
	public void SubmitAchievement (float percent, string achievementId, bool showBanner) { Send (achievementId, percent); }

	void Send (string id, float value) {
		sent [id] = value;
		Debug.Log ("Game centre: " + id + " = " + value);
	}
}
