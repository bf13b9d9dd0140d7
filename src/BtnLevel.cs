/*
 * Sets up one level-select button from saved player data and starts its level when pressed. Start
 * labels it with levelId + 1. A locked level gets a disabled button, a blank label and its "lock"
 * child. An opened level shows children star1 to star3, with unearned stars greyed out. The last
 * level shows its "finish" child and a blank label instead. LevelGrid assigns levelId before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnLevel : MonoBehaviour {
    public int levelId;
    
    
    bool isOpened = false;

    PlayerData playerData;

	void Start () {
        playerData = GameControl.instance.playerData;

        Text txt = gameObject.GetComponentInChildren<Text>();

        txt.text = "" + (levelId + 1);

        if (GameControl.instance.playerData.levels[levelId].isOpened == false)
        {
            gameObject.GetComponent<Button>().interactable = false;
            txt.text = "";
        }
        else
        {
            isOpened = true;
        }


        foreach (Transform child in transform)
        {
            for (int i = 0; i < 3; i++)
            {
                if ((isOpened) && (child.gameObject.name == "star" + (i + 1)))
                {
                    child.gameObject.SetActive(true);
                    // E.g. stars = 2 leaves star1 and star2 coloured and greys star3.
                    if (playerData.levels[levelId].stars <= i)
                    {
                        child.gameObject.GetComponent<Image>().color = Color.grey;
                    }
                }
            }
            // The last level blanks its label whether it is opened or not.
            if (levelId + 1 == playerData.levels.Count)
            {
                if (child.gameObject.name == "finish")
                {
                    child.gameObject.SetActive(true);
                }
                txt.text = "";
            }
            else
            {
                if ((!isOpened) && (child.gameObject.name == "lock"))
                {
                    child.gameObject.SetActive(true);
                }
            }
        }
	}
    public void StartLevel()
    {
        // Indices past the end of the level list are ignored.
        if (levelId <= playerData.levels.Count - 1)
        {
            Level level = playerData.levels[levelId];

            if (level.isOpened)
            {

                GameControl.instance.curLevel = levelId;
                Application.LoadLevel(level.sceneName);
            }
        }
    }
}
