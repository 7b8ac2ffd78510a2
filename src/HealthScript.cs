/*
 * Tracks a car's health and reacts to each hit: Damage lowers currentHealth, then branches on the
 * object's tag. Enemy cars get a scaled health bar and, once destroyed, decrement the shared
 * Constant.EnemyTaskLevelBase wave counter. Player cars report to the gameplay HUD and open the
 * failed dialog. Both paths run the HideCar coroutine, which swaps the intact model for the wreck.
 * The Menu reference is only set on the gameplay screen, so reSpawnPlayerCar and UpdateHealth need
 * that scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealthScript : MonoBehaviour
{
    public float startingHealth, currentHealth;
    public GameObject destroyedObjects, NotDestroyedObjects, HealthBar, SmokeParticle, Wheel;
    /// <summary>
    /// Taken from LevelLoader.instance in Start, so LevelLoader's Awake must already have run in
    /// the gameplay scene; it stays null in other scenes.
    /// </summary>
    private GamePlayHud Menu;

    public GameObject BackCameraObject;
    private bool isBackCameraOn;
    Vector3 barScale;

    bool show_fail_once = false;

    // Use this for initialization
    void Start()
    {
        currentHealth = startingHealth;
        if (Application.loadedLevelName == Constant.GameplayScreen)
        {
            Menu = LevelLoader.instance.menu;
        }
    }

    public void Damage(float damage)
    {
        currentHealth -= damage;

        ///.....enemy_health
        if(gameObject.tag=="Enemy"){
            
            barScale = HealthBar.transform.localScale;
            // The bar's z scale is the remaining fraction, e.g. 30 of 100 health gives 0.3.
            barScale.z = currentHealth / startingHealth;
            HealthBar.transform.localScale = barScale;

            // The enabled check keeps the wave counter decrement to a single kill, because this
            // component is disabled below but Damage can still be called on it.
            if (currentHealth <= 0 && gameObject.GetComponent<HealthScript>().enabled)
            {
                Constant.EnemyTaskLevelBase--;
                HealthBar.SetActive(false);
                gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
                gameObject.GetComponent<RCC_AICarController>().enabled = false;
                gameObject.GetComponent<EnemyDamage>().enabled = false;
                gameObject.GetComponent<HealthScript>().enabled = false;
                Wheel.SetActive(false);

                StartCoroutine(HideCar());
            }
            else
            {
                // Enemies start smoking at half health; the player branch starts at 40%.
                if (currentHealth / startingHealth <= 0.5)
                    SmokeParticle.SetActive(true);

            }
        }


        

        ///....player_health
        if(gameObject.tag=="Player"){

            if (Application.loadedLevelName == Constant.GameplayScreen)
            {
                Menu.UpdateHeealth(currentHealth / startingHealth);
                  
            }

            if (currentHealth <= 0)
            {

                if (Application.loadedLevelName == Constant.GameplayScreen)
                {
                    // Latches so repeated hits after death open the failed dialog only once.
                    if(!show_fail_once){
                        show_fail_once = true;
                        Menu.ShowFailedDialog();
                    }
                }

                StartCoroutine(HideCar());

            }

            else
            {
                if (currentHealth / startingHealth <= 0.4f)
                    SmokeParticle.SetActive(true);

            }

        }





    }

    /// <summary>
    /// Runs on every hit, but only a kill swaps in the wreck; after 3 seconds enemies, and any car
    /// on the home screen, are destroyed, while the player car stays for a respawn.
    /// </summary>
    IEnumerator HideCar()
    {
        // Only a kill (health at zero or below) swaps in the wreck.
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            NotDestroyedObjects.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            destroyedObjects.SetActive(true);
        }
        yield return new WaitForSeconds(3);
        if (Application.loadedLevelName == Constant.HomeScreen || gameObject.CompareTag("Enemy"))
        {
            Destroy(gameObject);

            Resources.UnloadUnusedAssets();

        }

    }


    public void OnBackCamera()
    {

        if (!isBackCameraOn)
        {
            BackCameraObject.SetActive(true);
            gameObject.GetComponent<RadarSystem>().enabled = false;
            isBackCameraOn = true;
        }
        else
        {
            BackCameraObject.SetActive(false);
            gameObject.GetComponent<RadarSystem>().enabled = true;
            isBackCameraOn = false;
        }
    }

    /// <summary>
    /// Brings a wrecked player car back at half health, restores the intact model and clears smoke.
    /// It also resets rotation and lifts the car 3 units so it lands upright.
    /// </summary>
    public void reSpawnPlayerCar()
    {
        currentHealth = (startingHealth/2);
        Menu.UpdateHeealth(currentHealth / startingHealth);
        NotDestroyedObjects.SetActive(true);
        destroyedObjects.SetActive(false);
        SmokeParticle.SetActive(false);
        transform.rotation = Quaternion.identity;
        transform.position = new Vector3(transform.position.x, transform.position.y + 3.0f, transform.position.z);
    }

    public void UpdateHealth()
    {
        // Adds 30% of the current health, not of the maximum, capped at startingHealth: 40 of 100
        // becomes 52, and 0 stays 0.
        currentHealth = currentHealth + currentHealth * 0.3f;
        if(currentHealth>=startingHealth) {
            currentHealth = startingHealth;        
        }   
        Menu.UpdateHeealth(currentHealth / startingHealth);
    }

   
}
