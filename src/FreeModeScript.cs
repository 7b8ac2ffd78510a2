/*
 * Runs an endless free-play wave loop driven by the shared Constant.EnemyTaskLevelBase counter.
 * When the counter reaches zero, Update loads the next WaveTask entry and starts Showgarage.
 * Showgarage waits 4 seconds, hides the menu and gameplay cameras, and plays a garage scene.
 * HidegarageAnimation then waits 10 seconds, restores the view, spawns two enemy cars and
 * refreshes the player's health. Start must run first, since both coroutines use the tagged
 * objects it finds.
 */
using UnityEngine;
using System.Collections;

public class FreeModeScript : MonoBehaviour {

    public GameObject BackCamera;

    public int EnemyWaves;
    public int[] WaveTask;

    public GameObject[] EnemyCars;

    GameObject MainCamera;
    GameObject canvas;
    public GameObject GarageCamera;
    public GameObject[] CarAnimation;
    public Animation GarageCameraAnimation;

    public GameObject[] carsWave2;
    public GameObject[] carsWave3;

    GameObject SoundManager;

    bool isLevelComplete = false;

    bool isWave = false;

    int index = 0;

    bool IsBackcamera;


    public Vector3[] EnemyCarPos;
    int EnemycarIndex;
    GameObject PlayerCar;

    // Use this for initialization
    void Start () {
        Constant.EnemyTaskLevelBase = WaveTask[index];
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        canvas = GameObject.FindGameObjectWithTag("Menu");
        SoundManager = GameObject.FindGameObjectWithTag("Sound");
        PlayerCar = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {

        if (Constant.EnemyTaskLevelBase <= 0 && isLevelComplete == false)
        {
            if (EnemyWaves > 1 )
            {
                // Index wraps from 4 to 0 and is then incremented to 1, so WaveTask reads cycle
                // through indices 1 to 4 and CarAnimation[index-1] stays within 0 to 3.
                if(index == 4)
                {
                    index = 0;
                }
                EnemyWaves -= 1;
                index += 1;
                
                Constant.EnemyTaskLevelBase = WaveTask[index];
                StartCoroutine(Showgarage());
            }
            else
            {
                // With one wave left, the counter is reset to 5 and no task is loaded, so on the
                // next frame the condition still holds and the cycle starts over.
                EnemyWaves = 5;
            }
            
        }

        
    }
    IEnumerator Showgarage()
    {

        yield return new WaitForSeconds(4f);
        canvas.SetActive(false);
        if (BackCamera.activeSelf == true)
        {
            BackCamera.SetActive(false);
            // Records that the back camera was active so HidegarageAnimation can turn it back on.
            IsBackcamera = true;
        }
        MainCamera.SetActive(false);
        GarageCamera.SetActive(true);
        CarAnimation[index-1].SetActive(true);
        GarageCameraAnimation.Play();
        SoundManager.GetComponent<SoundManager>().PlaySound(43);
        StartCoroutine(HidegarageAnimation());
    }
    IEnumerator HidegarageAnimation()
    {

        yield return new WaitForSeconds(10f);
        canvas.SetActive(true);
        if (IsBackcamera == true)
        {
            BackCamera.SetActive(true);
            IsBackcamera = false;
        }
        MainCamera.SetActive(true);

        GarageCamera.SetActive(false);
        CarAnimation[index-1].SetActive(false);
        GarageCameraAnimation.Stop();
        // Spawns two cars at EnemyCarPos[0] and [1], cycling EnemyCars indices 0 to 7 across
        // waves.
        for (int i = 0; i < 2; i++)
        {
            if(EnemycarIndex == 8)
            {
                EnemycarIndex = 0;
            }
            Instantiate(EnemyCars[EnemycarIndex], EnemyCarPos[i], Quaternion.identity);
            EnemycarIndex++;
        }
        PlayerCar.GetComponent<HealthScript>().UpdateHealth();
    }
}
