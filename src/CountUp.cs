/*
 * Times a play session and reports a running total. Update adds each frame's elapsed seconds to
 * countUp until StopTimer sets stopTimerOnLevelComplete. On the next frame, SubmitScore runs
 * exactly once: it adds countUp to the total saved under the "finalScore" PlayerPrefs key, saves
 * the new total, and sends it to a leaderboard. It then sends progress for four achievements, each
 * measured against one of four rising time thresholds.
 */
using UnityEngine.UI;
using UnityEngine;

public class CountUp : MonoBehaviour 
{
    /// <summary>
    /// While false, time accumulates. Once true, SubmitScore is triggered.
    /// </summary>
    public bool stopTimerOnLevelComplete;

	private float previousScore;
	private float finalScore;

	/// <summary>
	/// Seconds counted this session. It is public, so a value set in the Inspector becomes the
	/// starting count.
	/// </summary>
	public float countUp;
    /// <summary>
    /// Guards SubmitScore so it runs once rather than every frame after the timer stops.
    /// </summary>
    private bool once= true;

	/// <summary>
	/// Achievement thresholds in seconds, checked in ascending order. They must stay in rising
	/// order for the tier branches below to hold.
	/// </summary>
	public float rookieTime = 600f;
	public float enthusiastTime = 1800f;
	public float loverTime = 5400f;
	public float addictTime = 18000f;

    void Start () 
	{
		stopTimerOnLevelComplete = false;
		// If nothing has been saved yet, GetFloat returns 0, so the first session starts from
		// zero.
		previousScore = PlayerPrefs.GetFloat ("finalScore");

		Debug.Log (" Previous Score Value :  " + previousScore); 
				
	}

	void Update () 
	{
		if (!stopTimerOnLevelComplete)
		{
			countUp += Time.deltaTime;
		}else{
	
			Debug.Log ("Submit Score function called");
            if (once) 
            {
                SubmitScore();
                once = false;
            }
		}

	}

	public void SubmitScore()
	{
		// Example: 300 seconds stored plus 600 this session gives a total of 900.
		finalScore = previousScore + countUp;
		Debug.Log("Final Score:  " + finalScore);

		PlayerPrefs.SetFloat("finalScore",finalScore);

		KTGameCenter.SharedCenter().SubmitFloatScore(finalScore, 0, "MonsterTruckDestructionLeaderboard");
		Debug.Log ("---Submit Score value after--- " + finalScore);

			// With a total of 900, the second branch runs. Rookie is sent as 100, Talented as
			// (int)(900/1800*100)=50, Competent as (int)16.67=16, and Master as 5.
			if (finalScore < rookieTime)
			{
				// Progress percentages are truncated to int. Each tier below its threshold gets
				// its fraction of that threshold.
				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / rookieTime)*100f), "MonsterTruckDestructionRookieAnnihilator", false);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / enthusiastTime)*100f), "MonsterTruckDestructionTalentedAnnihilator", false);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / loverTime)*100f), "MonsterTruckDestructionCompetentAnnihilator", false);
			
				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / addictTime )*100f), "MonsterTruckDestructionMasterAnnihilator", false);
			}
			else if (finalScore >= rookieTime && finalScore < enthusiastTime) 
			{
				// Tiers already reached are sent as 100 with the last argument true.
				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionRookieAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / enthusiastTime)*100f), "MonsterTruckDestructionTalentedAnnihilator", false);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / loverTime)*100f), "MonsterTruckDestructionCompetentAnnihilator", false);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / addictTime)*100f), "MonsterTruckDestructionMasterAnnihilator", false);
			} 
			else if (finalScore >= enthusiastTime && finalScore < loverTime) 
			{
				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionRookieAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionTalentedAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / loverTime)*100f), "MonsterTruckDestructionCompetentAnnihilator", false);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / addictTime)*100f), "MonsterTruckDestructionMasterAnnihilator", false);
			} 
			else if (finalScore >= loverTime && finalScore < addictTime) 
			{
				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionRookieAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionTalentedAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionCompetentAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement ((int)((finalScore / addictTime)*100f), "MonsterTruckDestructionMasterAnnihilator", false);
			} 
			else if (finalScore >= addictTime) 
			{
				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionRookieAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionTalentedAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionCompetentAnnihilator", true);

				KTGameCenter.SharedCenter ().SubmitAchievement (100, "MonsterTruckDestructionMasterAnnihilator", true);

			}

	}
	/// <summary>
	/// Only sets the flag, and calling it again has no further effect. Submission happens later, in
	/// Update.
	/// </summary>
	public void StopTimer()
	{
		if (!stopTimerOnLevelComplete)
		{
			stopTimerOnLevelComplete = true;
		}
	}
}
