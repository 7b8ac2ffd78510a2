using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the menu intro: the AI car drives until its first collision, then stops and the camera
/// switches target 3 seconds later. When Constant.Isnext is set, the intro is skipped and the end
/// state is applied at once.
/// </summary>
public class MainMenu3D : MonoBehaviour {

	public GameObject AnotherCar;
	private GameObject Menu;
    bool isCollison;
	void Start () {

		Menu = GameObject.FindGameObjectWithTag ("Menu");

		if (Constant.Isnext) 
		{
			gameObject.GetComponent<RCC_AICarController> ().enabled = false;
			gameObject.GetComponent<RCC_CarControllerV3> ().minEngineSoundPitch = 0.35f;
			Camera.main.GetComponent<SmoothFollowMainMenu> ().switchTarget ();
			AnotherCar.SetActive (false);
			Menu.GetComponentInChildren<Animator>().enabled = true;

		}


		
	}

	void OnCollisionEnter(Collision collision)
	{

        // Latches so only the first collision stops the car and starts the camera change.
        if (!isCollison)
        {
            isCollison = true;

            gameObject.GetComponent<RCC_AICarController>().enabled = false;
            gameObject.GetComponent<RCC_CarControllerV3>().minEngineSoundPitch = 0.35f;
            StartCoroutine(StartCamraRotation());

        }
	
	}

	IEnumerator StartCamraRotation()
	{

		yield return new WaitForSeconds (3.0f);

		Camera.main.GetComponent<SmoothFollowMainMenu> ().switchTarget ();



	}

}
