/*
 * Level select screen controller. It scrolls a panel sideways in fixed steps, stores every level
 * button in a static array, and sends the back, shop and unlock-all buttons through GameManager
 * and MenuManager.
 */
using UnityEngine;

public class LevelSelectionMenuManager : MonoBehaviour {
    
    public RectTransform dragPanel;
    private Vector2 MoveVector;
    private int levelsPerPanel = 8;
    private int currentPanel;
    public static LevelSelectionMenuListnerNew[] levelsArray;
	// Use this for initialization
	void Start () {
        MoveVector = Vector2.zero;
        MoveVector.x = dragPanel.anchoredPosition.x;
        this.RefreshStatus();
	}

    public void RefreshStatus()
    {
        // Panel index of the highest unlocked level in the first episode: with 8 levels per panel,
        // 8 unlocked gives (8-1)/8 = 0 and 9 gives 1.
        currentPanel = (UserPrefs.unlockLevelsArrays[0]-1) / levelsPerPanel;
 
        levelsArray = GameObject.FindObjectsOfType<LevelSelectionMenuListnerNew>();
    }
	// Update is called once per frame
	void Update () {
       
     
	}

    public void Back()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MenuManager.Instance.SwitchPreviousMenu();
    }
    public void Shop()
    {
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
    }

    public void UnlockAllLevels()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKALLLEVELS);
    }
    public void Left()
    {
        // Each step moves the panel 900 units, clamped to [-3400, 0]. From -2700, one more Right
        // stops at -3400 instead of -3600.
        MoveVector.x = Mathf.Clamp(MoveVector.x + 900.0f, -3400f, 0.0f);
        dragPanel.anchoredPosition = new Vector2(MoveVector.x, dragPanel.anchoredPosition.y);
    }

    public void Right()
    {
        MoveVector.x = Mathf.Clamp(MoveVector.x - 900.0f, -3400f, 0.0f);
        dragPanel.anchoredPosition = new Vector2(MoveVector.x, dragPanel.anchoredPosition.y);
    }
}
