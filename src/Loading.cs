/*
 * Loads the scene named in Constant.CurrentScene in the background, waiting a frame at a time
 * until it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	public Image LoadingFiller;
	public float time=0.2f;
	// Use this for initialization
	void Start () {	

        StartCoroutine(LevelCoroutine(Constant.CurrentScene));
        Resources.UnloadUnusedAssets();
	}

	IEnumerator LevelCoroutine(string levelName)
	{
		print ("level name" + levelName);
		AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
		// Activation is allowed, so the scene switches as soon as loading completes.
		async.allowSceneActivation = true;
		while(!async.isDone)
		{
			yield return null;
		}
	}
}
