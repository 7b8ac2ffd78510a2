/*
 * Manages the lock overlay on a level button: it is hidden when the level counts as unlocked and
 * shown otherwise. Pressing it can offer to unlock the level right after the player's current one.
 */
using System;
using UnityEngine;

public class LockedButtonController : MonoBehaviour {

	public int level=1;
	public int LevelNumber;

	public bool IsSmallLevel;
	public bool IsMediumLevel;
	public bool IsHighLevel;
	public MainMenuScript menu;

public Action LevelUnlock;

	// Use this for initialization
	void Start () {
		// LevelNumber keeps the level from the inspector, so OnLockedPressed can tell whether
		// level has already been shifted.
		LevelNumber = level;
			refreshLevel ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void refreshLevel (){

        if (IsSmallLevel)
        {
			if (Constant.currentLevel >= level)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        // Medium and high tiers follow Constant.NumberOfLeveUnlock until currentLevel reaches 20
        // or 30, and currentLevel after that.
        if (IsMediumLevel)
        {
           if (Constant.currentLevel < 20)
            {
				if (Constant.NumberOfLeveUnlock >= level)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(true);
                }
            }
            else
            {
                if (Constant.currentLevel >= level)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(true);
                }
            }

        }

        if (IsHighLevel)
        {
			if (Constant.currentLevel < 30)
            {
				if (Constant.NumberOfLeveUnlock >= level)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(true);

                }
            }
            else
            {
                if (Constant.currentLevel >= level)
                {
                    gameObject.SetActive(false);

                }
                else
                {
                    gameObject.SetActive(true);

                }
            }
        }
	}


	public void OnLockedPressed()
	{
        
        // Shifts a medium button by 10 or a high button by 20, only while level still equals
        // LevelNumber, so the shift happens at most once and then stays. Example: medium level 3
        // with currentLevel 12 becomes 13, which equals 12 + 1, so the dialog opens.
        if (IsMediumLevel && Constant.currentLevel > 10 && LevelNumber==level)
        {
			level = level + 10;
		}
		if (IsHighLevel && Constant.currentLevel > 20 && LevelNumber==level)
		{
			level = level + 20;
		}

		if ( Constant.currentLevel +1==level )
		{
            // The dialog gets UnlockLevel as its callback, which hides this overlay.
            LevelUnlock = UnlockLevel;
            menu.ShowNextLevelUnlockDialog(LevelUnlock);				
		}
	}
   public void UnlockLevel()
	{
		gameObject.SetActive(false);
	}
}
