/*
 * Sets whether a level select button can be pressed, from progress values in Constant, and on
 * press records the chosen level and opens the vehicle selection panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonController : MonoBehaviour {
	public int level=1;
	public int LevelNumber;
	public Text LevelText;
	public bool IsSmallLevel;
	public bool IsMediumLevel;
	public bool IsHighLevel;
	public MainMenuScript menu;

	void Start () {
		refreshLevel();
	}
	
	/// <summary>
	/// Small-level buttons unlock when Constant.currentLevel reaches their level. High-level
	/// buttons use Constant.NumberOfLeveUnlock while currentLevel is below 30, and currentLevel
	/// after that. They also show or hide their LevelText to match.
	/// </summary>
	public void refreshLevel () {
        if (IsSmallLevel)
        {
            if (Constant.currentLevel >= level)
            {
                gameObject.GetComponent<Button>().interactable = true;
            }
            else
            {
                gameObject.GetComponent<Button>().interactable = false;
            }
        }
        if (IsHighLevel)
        {
            if (Constant.currentLevel < 30)
            {
                if (Constant.NumberOfLeveUnlock >= level)
                {
                    gameObject.GetComponent<Button>().interactable = true;
                    LevelText.gameObject.SetActive(true);
                }
                else
                {
					gameObject.GetComponent<Button>().interactable = false;
                    LevelText.gameObject.SetActive(false);
                }
            }
            else
            {
                if (Constant.currentLevel >= level)
                {
                    gameObject.GetComponent<Button>().interactable = true;
                    LevelText.gameObject.SetActive(true);
                }
                else
                {
					gameObject.GetComponent<Button>().interactable = false;
                    LevelText.gameObject.SetActive(false);
                }
            }

        }
	}

	public void OnPlayPressed()
	{
        GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundManager>().PlaySound(0);
		// Only small-level buttons write Selected_Level; for the others it keeps whatever value
		// was set before.
		if(IsSmallLevel)
		{
			Constant.Selected_Level = level;
		}
			MainMenuScript.instance.mainMenuPanel.SetActive(false);
			MainMenuScript.instance.vehicleSelectionPanel.SetActive(true);

	}
}
