/*
 * Runs a level as a series of enemy waves. Update polls Constant.EnemyTaskLevelBase, the count of
 * enemies still to destroy, which HealthScript lowers on each kill. When it reaches zero and waves
 * remain, the counter is reloaded from WaveTask and a garage cutscene plays. After the cutscene
 * the next car is armed and the next cars are spawned. After the last wave the level complete
 * dialog is shown once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelBaseTask : MonoBehaviour
{
    public GameObject BackCamera;
    public int EnemyWaves;
    /// <summary>
    /// Enemy count for each wave, read at index; it needs at least as many entries as the starting
    /// index plus EnemyWaves.
    /// </summary>
    public int[] WaveTask;
    public GameObject MainCamera;
    private GameObject canvas;
    public GameObject GarageCamera;
    public GameObject[] CarAnimation;
    public Animator GarageDoorAnimation;
	public GameObject[] carsWave2;
    public GameObject[] carsWave3;
    private GameObject SoundManager;
	private bool isLevelComplete = false;
	private bool isWave = false;
    public int index;
    bool IsBackcamera;
    void Start()
    {
        Constant.EnemyTaskLevelBase = WaveTask[index];
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        canvas = GameObject.FindGameObjectWithTag("Menu");
        SoundManager = GameObject.FindGameObjectWithTag("Sound");
    }

    void Update()
    {
        if (Constant.EnemyTaskLevelBase <= 0 && !isLevelComplete)
        {
            if (EnemyWaves > 1)
            {
                
                // The counter is reloaded before the cutscene starts, so later frames see a
                // positive count and do not trigger it again.
                EnemyWaves--;
                index += 1;
                Constant.EnemyTaskLevelBase = WaveTask[index];
				StartCoroutine(Showgarage());
            }
            else
            {
                GameObject.FindGameObjectWithTag("Menu").GetComponent<GamePlayHud>().ShowLevelCompleteDialog();
				isLevelComplete = true;
            }
        }
    }

    /// <summary>
    /// Hides the HUD, remembers whether the back camera was on, and switches to the garage camera.
    /// It then shows CarAnimation[index - 1], opens the door 3 seconds later and hands off after 2
    /// more seconds. Index was already advanced, so the first cleared wave uses entry 0.
    /// </summary>
    IEnumerator Showgarage()
    {
        yield return new WaitForSeconds(1);
        canvas.SetActive(false);
        if(BackCamera.activeSelf){
            BackCamera.SetActive(false);
            IsBackcamera = true;    
        }
        
        MainCamera.SetActive(false);
        GarageCamera.SetActive(true);
        CarAnimation[index - 1].SetActive(true);
        yield return new WaitForSeconds(3f);
        GarageDoorAnimation.enabled = true;
        yield return new WaitForSeconds(2f);
        StartCoroutine(HidegarageAnimation());


    }

    IEnumerator HidegarageAnimation()
    {

        yield return new WaitForSeconds(1.3f);
        canvas.SetActive(true);
        if(IsBackcamera){
            BackCamera.SetActive(true);
            IsBackcamera = false;
        }
        MainCamera.SetActive(true);  
        GarageCamera.SetActive(false);
        // Child 0 of the garage entry is the armed enemy car and child 1 is hidden.
        CarAnimation[index - 1].transform.GetChild(0).gameObject.GetComponent<HealthScript>().enabled = true;
        CarAnimation[index - 1].transform.GetChild(0).gameObject.GetComponent<EnemyDamage>().enabled = true;
        CarAnimation[index - 1].transform.GetChild(1).gameObject.SetActive(false);
        GarageDoorAnimation.enabled = true;

		// Levels 1 to 5 reuse carsWave2 after every wave, skipping empty slots. Higher levels pick
		// by waves left: starting from 3, the first clear leaves 2 (carsWave2) and the second
		// leaves 1 (carsWave3).
		if (Constant.Selected_Level <= 5) {
			for (int i = 0; i < carsWave2.Length; i++) {
				if (carsWave2 [i]) {
					carsWave2 [i].SetActive (true);
				}
			}
		} else if (Constant.Selected_Level > 5) {

			if (EnemyWaves == 2) {
				for (int i = 0; i < carsWave2.Length; i++) {
					carsWave2 [i].SetActive (true);
				}
			} else if (EnemyWaves == 1) {
				for (int i = 0; i < carsWave3.Length; i++) {
					carsWave3 [i].SetActive (true);
				}
			}
		}
    }


}
