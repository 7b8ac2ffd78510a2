/*
 * Makes a crate or drum obstacle damage the Enemy or Player car that hits it. A drum shows its
 * explosion, and a wooden box swaps to broken pieces after 0.2 seconds and hides them after 7. The
 * isCollision flag is cleared again 2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProbesDamage : MonoBehaviour {

	GameObject Player;
	public GameObject Explosion;
    bool isCollision;
	public float damage=5f;

	void Start () {

	}

	void Update () {

	}

	void OnCollisionEnter(Collision collision)
	{
        if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag=="Player" && !isCollision)
		{
			isCollision = true;
            print("Collision enter with player ");
            collision.gameObject.GetComponent<HealthScript>().Damage(damage);

			if (gameObject.tag == "Drum") 
			{
				Explosion.SetActive (true);
							
			}

			else if (gameObject.tag == "WoodBox") 
			{
				StartCoroutine (BoX_BreakingEffect());
				StartCoroutine (Disable_Box_piece ());
			}

			StartCoroutine (CollisionEnable());

		}


	}

	IEnumerator BoX_BreakingEffect()
	{
		yield return new WaitForSeconds (.2f);
		// Child 1 is the intact box and child 0 holds the broken pieces.
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (0).gameObject.SetActive (true);

        StopCoroutine(BoX_BreakingEffect());
	}

	IEnumerator HideGameObject()
	{
		yield return new WaitForSeconds (3f);
		gameObject.SetActive (false);
	}

    IEnumerator CollisionEnable()
    {
		yield return new WaitForSeconds (2f);
		isCollision = false;

        StopCoroutine(CollisionEnable());
	}

	IEnumerator Disable_Box_piece()
	{
		yield return new WaitForSeconds (7f);
		transform.GetChild (0).gameObject.SetActive (false);

        StopCoroutine(Disable_Box_piece());
	}


}
