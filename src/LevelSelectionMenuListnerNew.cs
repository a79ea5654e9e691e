/*
 * Each level button on the level select screen parses its GameObject name as a 1-based level
 * number. That number indexes the saved star counts and is compared with the current episode's
 * count of unlocked levels. Start shows the earned stars and the selected marker. OnClick either
 * starts an unlocked level or asks to unlock the next locked one.
 */
using UnityEngine;
public class LevelSelectionMenuListnerNew : MonoBehaviour {
    public GameObject lockedSprite;
    public GameObject SelectedSprite;
    public static int CurrentLevelClicked ;
    public GameObject[] Stars = new GameObject[3];
	void Start () {
        // Every button resets this shared static to 1 in its Start, so it holds 1 until a click
        // sets it.
        LevelSelectionMenuListnerNew.CurrentLevelClicked = 1;
        this.RefreshStatus();
        // A button named "4" reads starsAgainstLevel[3]. A count of 3, 2 or 1 turns on that many
        // stars, and any other value shows none. A name that is not an integer makes int.Parse
        // throw.
        if (UserPrefs.starsAgainstLevel[int.Parse(this.gameObject.name) - 1] == 3)
        {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[2].SetActive(true);
        }
        else
            if (UserPrefs.starsAgainstLevel[int.Parse(this.gameObject.name) - 1] == 2)
            {
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                Stars[2].SetActive(false);
            }
            else
                if (UserPrefs.starsAgainstLevel[int.Parse(this.gameObject.name) - 1] == 1)
                {
                    Stars[0].SetActive(true);
                    Stars[1].SetActive(false);
                    Stars[2].SetActive(false);
                }
                else
                {
                    Stars[0].SetActive(false);
                    Stars[1].SetActive(false);
                    Stars[2].SetActive(false);
                }

        if (UserPrefs.currentLevel == int.Parse(this.gameObject.name))
        {
            SelectedSprite.SetActive(true);
        }
        else
            SelectedSprite.SetActive(false);
	}

    public void RefreshStatus()
    {
        // This only ever hides the lock. With 5 levels unlocked, buttons "1" to "5" lose it and
        // the rest keep it. The null check lets buttons that have no lock sprite skip this step.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= (int.Parse(this.gameObject.name)) && lockedSprite != null)
        {
            lockedSprite.SetActive(false);
        }
    }
	void Update () {
	}

    public void OnClick()
    {
        if (this.gameObject.CompareTag("btnLevel"))
        {
            CurrentLevelClicked= int.Parse(this.gameObject.name);
           
            if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] >= (int.Parse(this.gameObject.name)))
            {
                AdsManager.Instance.isLevelStart = true;
                UserPrefs.currentLevel = int.Parse(this.gameObject.name);
                GAManager.Instance.LogDesignEvent("LevelSelectionMenu:Level" + UserPrefs.currentLevel + ":Selected");
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                MenuManager.Instance.SwitchNextMenu();
          }
            else
            {
                    // Clicking the level just after the last unlocked one, for example 6 when 5
                    // are unlocked, asks to unlock it. Any level further on gets the not-unlocked
                    // message instead.
                    if (CurrentLevelClicked - 1 == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
                    {
                        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
                    }
                    else
                    {
                        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELNOTUNLOCKED);
                    }
                }
            }
        }
    
}
