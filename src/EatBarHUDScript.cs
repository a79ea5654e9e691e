/*
 * Runs the restaurant visit: a welcome talk with the waitress, then a seated meal where the player
 * orders food and a drink, pays in coins and watches the family eat. Control passes from trigger
 * scripts into StartDialogue and StartEatingActivity, then through button handlers and chained
 * coroutines, each of which fades the screen and calls the next step. One CurrentDialogue counter
 * drives both conversations and is reset to 0 between them. The meal ends by moving the player
 * back to a spawn point and, for the family restaurant task, setting the level-complete reward and
 * enabling the exit trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EatBarHUDScript : MonoBehaviour
{
    public GameObject PlayerController;
    public GameObject PlayerSpawnPosition;
    public GameObject WaitressTrigger;
    public EatBarCharacterController CharacterController;

    /// <summary>
    /// Index into the current conversation. The welcome talk moves it 0 to 3; the ordering talk
    /// starts again from 0.
    /// </summary>
    int CurrentDialogue;

    public Dialogues dialogues;
    public Button WelcomeDialogueNextButton;
    public GameObject WaitressGuide;
    public Text CoinsText;

    [Header("Player Eating Activities")]
    public GameObject EatingGuide;
    public GameObject TriggerForEating;
    public GameObject PlayerFood;    
    public Camera PlayerEatingCamera;
    public Image FoodMenu;
    public GameObject BeveragesMenuScreen;
    public GameObject FoodMenuW;
    public GameObject FoodMenuP;
    public Button OrderingDialogueNextButton;
    public GameObject OutOfCashPopup;

    /// <summary>
    /// Indexed by FoodItemNum and BeveragesItemNum (0 to 2, set from the button names), so each
    /// array needs at least three entries in the same order as the menu buttons.
    /// </summary>
    public GameObject[] FoodItems;
    public GameObject[] Beverages;
    int FoodItemNum;
    int BeveragesItemNum;

    [Header("Dialogues Slices")]
    public Image PlayerDialogueOff;
    public Image PlayerDialogueOn;
    public Image WaitressDialogueOn;
    public Image WaitressDialogueOff;
    public Image DialogueOverlay;
    public Text DialogueText;
    
    /// <summary>
    /// Set to false when the welcome talk ends and in RePositionPlayer; this file never sets it to
    /// true.
    /// </summary>
    public bool IsTriggered;

    // Start is called before the first frame update
    void Start()
    {
        // Shows the coin total once; this script does not refresh it after AddCoins charges for an
        // order.
        CoinsText.text = "$ " + UserPrefs.totalCoins;
        WaitressTrigger.SetActive(false);
        EatingGuide.SetActive(false);
        TriggerForEating.SetActive(false);
        // Only for the Home_FamilyToRestaurant task are the info prompt and the waitress trigger
        // shown; with no task assigned every guide and trigger stays hidden.
        if (Constants.isTaskAssigned)
        {
            if (Constants.currentTask != TaskName.Home_FamilyToRestaurant)
            {
                
                WaitressTrigger.SetActive(false);
                EatingGuide.SetActive(false);
                TriggerForEating.SetActive(false);
                WaitressGuide.SetActive(true);
            }
            else if (Constants.currentTask == TaskName.Home_FamilyToRestaurant)
            {
                GTTInfoManager.instance.ActivateInfo(InfoState.Top, "Ask Waitress or find a place to sit.");
                WaitressGuide.SetActive(true);
                TriggerForEating.SetActive(false);
                EatingGuide.SetActive(false);
                WaitressTrigger.SetActive(true);
            }
        }
        else if (!Constants.isTaskAssigned)
        {
            WaitressGuide.SetActive(false);
            WaitressTrigger.SetActive(false);
            EatingGuide.SetActive(false);
            TriggerForEating.SetActive(false);
        }
        // Fills the Animator fields on the character controller from its GameObjects; the dialogue
        // and eating steps below rely on these being set.
        CharacterController.Waitress1Animator = CharacterController.Waitress1.GetComponent<Animator>();
        CharacterController.playerEatingAnimator = CharacterController.EatingPlayer.GetComponent<Animator>();
        CharacterController.WaitressAnimator = CharacterController.Waitress.GetComponent<Animator>();
        CharacterController.EatingWifeAnimator = CharacterController.EatingWife.GetComponent<Animator>();
        CharacterController.EatingBoyAnimator = CharacterController.EatingBoy.GetComponent<Animator>();
        CharacterController.EatingGirlAnimator = CharacterController.EatingGirl.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Final step of the meal. It returns the player to PlayerSpawnPosition and clears the welcome
    /// trigger.
    /// </summary>
    void RePositionPlayer()
    {
        IsTriggered = false;
        WaitressTrigger.SetActive(false);
        CharacterController.Player.transform.position = PlayerSpawnPosition.transform.position;
        CharacterController.Player.transform.rotation = PlayerSpawnPosition.transform.rotation;
        // Records the completion message and a reward of 1200 for the level-complete screen, with
        // showLevelCompleteOnSceneChange set to false.
        if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Home_FamilyToRestaurant)
        {
            Constants.showLevelCompleteOnSceneChange = false;
            Constants.msgLevelComplete = "Activity Completed.";
            Constants.rewardLevelComplete = 1200;
            // Deactivating this HUD's GameObject also stops any coroutine still running on it.
            // That is safe here because this is the last step of the chain.
            gameObject.SetActive(false);
            CharacterController.ExitingTrigger.SetActive(true);
        }
    }

    /// <summary>
    /// Entered from a trigger after its fade-out. It hides the walking player and family and shows
    /// their seated models, the seated waitress holding the menu (FoodMenuW) and the eating camera.
    /// </summary>
    public void StartEatingActivity()
    {
        GTTInfoManager.instance.DeactivateInfo();
        EatingGuide.SetActive(false);
        FoodMenuP.SetActive(false);
        FoodMenuW.SetActive(true);
        PlayerController.SetActive(false);
        CharacterController.Player.SetActive(false);
        CharacterController.Wife.SetActive(false);
        CharacterController.Boy.SetActive(false);
        CharacterController.Girl.SetActive(false);
        CharacterController.EatingPlayer.SetActive(true);
        CharacterController.EatingWife.SetActive(true);
        CharacterController.EatingBoy.SetActive(true);
        CharacterController.EatingGirl.SetActive(true);
        CharacterController.WalkingWaitress.SetActive(false);
        CharacterController.Waitress.SetActive(true);
        PlayerEatingCamera.gameObject.SetActive(true);
        StartCoroutine(StartOrderingConvo());       
    }

    /// <summary>
    /// Fades back in and waits 3 seconds before the waitress speaks, so her first line appears
    /// after the scene is visible.
    /// </summary>
    IEnumerator StartOrderingConvo()
    {
        FadeInFadeOut.instance.FadeIn();
        yield return new WaitForSeconds(3);
        StartOrderingFoodDialogue();
    }
    public void StartOrderingFoodDialogue()
    {
        CharacterController.WaitressAnimator.SetBool("StartTalking", true);
        PlayerDialogueOff.gameObject.SetActive(true);
        WaitressDialogueOn.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        OrderingDialogueNextButton.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);
        DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
        CurrentDialogue++;
    }

    public void OnClickingOrderingFoodNextButton()
    {
        SoundManager.Instance.PlayTickSound();
        if (CurrentDialogue < 3)
        {
            if (CurrentDialogue % 2 == 1)
            {
                PlayerDialogueOff.gameObject.SetActive(false);
                WaitressDialogueOn.gameObject.SetActive(false);
                CharacterController.WaitressAnimator.SetBool("StartTalking", false);
                CharacterController.playerEatingAnimator.SetBool("StartTalking", true);
                PlayerDialogueOn.gameObject.SetActive(true);
                WaitressDialogueOff.gameObject.SetActive(true);
                DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
                
                CurrentDialogue++;
            }
            else
            {
                CharacterController.WaitressAnimator.SetBool("StartTalking", true);
                CharacterController.playerEatingAnimator.SetBool("StartTalking", false);
                PlayerDialogueOff.gameObject.SetActive(true);
                WaitressDialogueOn.gameObject.SetActive(true);
                PlayerDialogueOn.gameObject.SetActive(false);
                WaitressDialogueOff.gameObject.SetActive(false);
                DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
                // GiveMenu plays the hand-over animation while ShowMenu, after 1 second, moves the
                // menu prop from the waitress to the player.
                CharacterController.WaitressAnimator.SetTrigger("GiveMenu");
                StartCoroutine(ShowMenu());
                CurrentDialogue++;
            }
        }
        else
        {
            OrderingDialogueNextButton.gameObject.SetActive(false);
            CharacterController.WaitressAnimator.SetBool("StartTalking", false);
            CharacterController.playerEatingAnimator.SetBool("StartTalking", false);
            StartCoroutine(ShowMenuUI());
        }

    }
    IEnumerator ShowMenu()
    {
        yield return new WaitForSeconds(1);
        SoundManager.Instance.Play1ShotPickAThing();
        FoodMenuP.SetActive(true);
        FoodMenuW.SetActive(false);
    }
    /// <summary>
    /// Shows the menu UI 1 second after the talk ends, once the talking animations have stopped.
    /// </summary>
    IEnumerator ShowMenuUI()
    {
        yield return new WaitForSeconds(1);
        FoodMenu.gameObject.SetActive(true);
    }
    /// <summary>
    /// Picks the food by button name. Order1, Order2 and Order3 set FoodItemNum to 0, 1 and 2 and
    /// need more than 2, 3 and 1 coins. A name not listed here does nothing, and no coins are
    /// charged at this step.
    /// </summary>
    public void OnClickOrderButton(Button button)
    {
        SoundManager.Instance.PlayTickSound();
        OrderingDialogueNextButton.gameObject.SetActive(false);
        switch(button.name)
        {
            case "Order1":
                if(UserPrefs.totalCoins > 2)
                {
                    FoodItemNum = 0;
                    FoodMenu.gameObject.SetActive(false);
                    BeveragesMenuScreen.SetActive(true);
                }
                else
                {
                    OutOfCashPopup.SetActive(true);
                }
                
                break;
            case "Order2":
                if (UserPrefs.totalCoins > 3)
                {
                    FoodItemNum = 1;
                    FoodMenu.gameObject.SetActive(false);
                    BeveragesMenuScreen.SetActive(true);
                }
                else
                {
                    OutOfCashPopup.SetActive(true);
                }
                break;
            case "Order3":
                if (UserPrefs.totalCoins > 1)
                {
                    FoodItemNum = 2;
                    FoodMenu.gameObject.SetActive(false);
                    BeveragesMenuScreen.SetActive(true);
                }
                else
                {
                    OutOfCashPopup.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// Charges food and drink together. The food costs 2, 3 or 1 for FoodItemNum 0, 1 or 2, and the
    /// drink adds 1, 1 or 2 for Order1, Order2 or Order3. Example: food Order2 (3) with drink
    /// Order3 (2) costs 5; with 5 or more coins, AddCoins(-5) runs, otherwise the out-of-cash popup
    /// opens.
    /// </summary>
    public void OnClickOrderBeveragesButton(Button button)
    {
        SoundManager.Instance.PlayTickSound();
        OrderingDialogueNextButton.gameObject.SetActive(false);
        int Cost = 0;
        if (FoodItemNum == 0)
        {
            Cost += 2;
        }
        else if (FoodItemNum == 1)
        {
            Cost += 3;
        }
        else if (FoodItemNum == 2)
        {
            Cost += 1;
        }
        switch (button.name)
        {
            case "Order1":
                Cost += 1;
                if (UserPrefs.totalCoins >= Cost)
                {
                    BeveragesItemNum = 0;
                    GameManager.Instance.AddCoins(-1*Cost);
                    DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
                    CharacterController.WaitressAnimator.SetBool("StartTalking", true);
                    FoodMenu.gameObject.SetActive(false);
                    BeveragesMenuScreen.SetActive(false);
                    CurrentDialogue = 0;
                    StartCoroutine(ShowFoodWait());
                }
                else
                {
                    OutOfCashPopup.SetActive(true);
                }
                break;
            case "Order2":
                Cost += 1;
                if (UserPrefs.totalCoins >= Cost)
                {
                    BeveragesItemNum = 1;
                    GameManager.Instance.AddCoins(-1 * Cost);
                    DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
                    CharacterController.WaitressAnimator.SetBool("StartTalking", true);
                    FoodMenu.gameObject.SetActive(false);
                    BeveragesMenuScreen.SetActive(false);
                    CurrentDialogue = 0;
                    StartCoroutine(ShowFoodWait());
                }
                else
                {
                    OutOfCashPopup.SetActive(true);
                }
                break;
            case "Order3":
                Cost += 2;
                if (UserPrefs.totalCoins >= Cost)
                {
                    BeveragesItemNum = 2;
                    GameManager.Instance.AddCoins(-1 * Cost);
                    DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[CurrentDialogue];
                    CharacterController.WaitressAnimator.SetBool("StartTalking", true);
                    FoodMenu.gameObject.SetActive(false);
                    BeveragesMenuScreen.SetActive(false);
                    CurrentDialogue = 0;
                    StartCoroutine(ShowFoodWait());
                }
                else
                {
                    OutOfCashPopup.SetActive(true);
                }
                break;     
        }
    }

    /// <summary>
    /// Waits 2 seconds, fades out, then waits 2 more, so the food appears about 4 seconds after
    /// paying, hidden by the fade.
    /// </summary>
    IEnumerator ShowFoodWait()
    {
        yield return new WaitForSeconds(2);
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(2);
        ShowFood();
    }

    void ShowFood()
    {
        FadeInFadeOut.instance.FadeIn();
        DialogueText.text = ConstantTexts.DrinkBar_OrderingFoodConversation[4];
        PlayerFood.SetActive(true);
        FoodItems[FoodItemNum].SetActive(true);
        Beverages[BeveragesItemNum].SetActive(true);
        FoodMenuP.SetActive(false);
        StartCoroutine(ShowEatingPlayerWait());
    }
    /// <summary>
    /// Leaves the served table on screen for 4 seconds, then fades out for 2 before the eating
    /// step.
    /// </summary>
    IEnumerator ShowEatingPlayerWait()
    {
        yield return new WaitForSeconds(4);
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(2);
        ShowEatingPlayer();
    }

    /// <summary>
    /// Starts the eating animations on all four seated models and clears the waitress and the
    /// dialogue UI.
    /// </summary>
    void ShowEatingPlayer()
    {
        FadeInFadeOut.instance.FadeIn();
        CharacterController.playerEatingAnimator.SetBool("StartEating", true);
        CharacterController.EatingWifeAnimator.SetBool("StartEating", true);
        CharacterController.EatingBoyAnimator.SetBool("StartEating", true);
        CharacterController.EatingGirlAnimator.SetBool("StartEating", true);
        CharacterController.Waitress.SetActive(false);
        WaitressDialogueOn.gameObject.SetActive(false);
        PlayerDialogueOff.gameObject.SetActive(false);
        DialogueOverlay.gameObject.SetActive(false);
        DialogueText.gameObject.SetActive(false);
        StartCoroutine(EndEatingWait());
    }
    
    /// <summary>
    /// The family eats for 4 seconds before the fade-out that leads to EndEating.
    /// </summary>
    IEnumerator EndEatingWait()
    {
        yield return new WaitForSeconds(4);
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(2);
        EndEating();
    }
    /// <summary>
    /// Reverses StartEatingActivity: it stops the eating animations, hides the seated models,
    /// camera and food, and gives control back to the walking player.
    /// </summary>
    void EndEating()
    {
        FadeInFadeOut.instance.FadeIn();
        CharacterController.playerEatingAnimator.SetBool("StartEating", false);
        CharacterController.EatingWifeAnimator.SetBool("StartEating", false);
        CharacterController.EatingBoyAnimator.SetBool("StartEating", false);
        CharacterController.EatingGirlAnimator.SetBool("StartEating", false);
        CharacterController.EatingPlayer.SetActive(false);
        CharacterController.EatingWife.SetActive(false);
        CharacterController.EatingBoy.SetActive(false);
        CharacterController.EatingGirl.SetActive(false);
        PlayerEatingCamera.gameObject.SetActive(false);
        PlayerFood.SetActive(false);
        CharacterController.Player.SetActive(true);
        PlayerController.SetActive(true);
        RePositionPlayer();
    }
    /// <summary>
    /// Called by BarEatWaitressTrigger. It turns Waitress1 to face the player, disables movement
    /// and shows the waitress's greeting with the counter moved to 1.
    /// </summary>
    public void StartDialogue()
    {
        CurrentDialogue = 0;
        WaitressGuide.SetActive(false);
        WaitressTrigger.SetActive(false);
        PlayerController.SetActive(false);
        CharacterController.Waitress1.transform.LookAt(CharacterController.Player.transform);
        EatingGuide.SetActive(false);
        CharacterController.Waitress1Animator.SetBool("StartTalking", true);
        PlayerDialogueOff.gameObject.SetActive(true);
        WaitressDialogueOn.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        WelcomeDialogueNextButton.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);
        DialogueText.text = ConstantTexts.GuidingEmployee[0];
        CurrentDialogue++;
    }

    /// <summary>
    /// Welcome talk: at 1 the player replies; at 2 the waitress speaks, the button hides and
    /// NextDialogueWait advances after 2 seconds; at 3 or above the talk closes.
    /// </summary>
    public void OnClickDialogueNextButton()
    {
        SoundManager.Instance.PlayTickSound();
        if (CurrentDialogue < 3)
        {
            if (CurrentDialogue % 2 == 1)
            {
                PlayerDialogueOff.gameObject.SetActive(false);
                WaitressDialogueOn.gameObject.SetActive(false);
                CharacterController.Waitress1Animator.SetBool("StartTalking", false);
                PlayerDialogueOn.gameObject.SetActive(true);
                WaitressDialogueOff.gameObject.SetActive(true);
                // At counter 1 the reply comes from ConstantTexts.PlayerToGuide[2].
                if (CurrentDialogue == 1)
                {
                    DialogueText.text = ConstantTexts.PlayerToGuide[2];
                }
                else
                {
                    DialogueText.text = dialogues.ATMDialogue[CurrentDialogue];
                }        
                CurrentDialogue++;
            }
            else
            {
                CharacterController.Waitress1Animator.SetBool("StartTalking", true);
                PlayerDialogueOff.gameObject.SetActive(true);
                WaitressDialogueOn.gameObject.SetActive(true);
                PlayerDialogueOn.gameObject.SetActive(false);
                WaitressDialogueOff.gameObject.SetActive(false);
                DialogueText.text = ConstantTexts.GuidingEmployee[1];
                WelcomeDialogueNextButton.gameObject.SetActive(false);
                CurrentDialogue++;
                // This coroutine calls this method again with the counter at 3, which closes the
                // talk without a click.
                StartCoroutine(NextDialogueWait());
            }
        }
        else
        {
            // Closing the welcome talk: the UI hides, the walking waitress takes over, and the
            // eating guide and TriggerForEating appear so the player can walk to the table.
            CharacterController.Waitress1Animator.SetBool("StartTalking", false);
            PlayerDialogueOff.gameObject.SetActive(false);
            WaitressDialogueOn.gameObject.SetActive(false);
            DialogueOverlay.gameObject.SetActive(false);
            WelcomeDialogueNextButton.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);
            WaitressTrigger.SetActive(false);
            CharacterController.ActivateWalkingWaitress();
            EatingGuide.SetActive(true);
            TriggerForEating.SetActive(true);
            // Resetting to 0 here is what lets StartOrderingFoodDialogue begin the ordering talk
            // at its first line.
            CurrentDialogue = 0;
            PlayerController.SetActive(true);
            IsTriggered = false;
        }

    }
    IEnumerator NextDialogueWait()
    {
        yield return new WaitForSeconds(2);
        OnClickDialogueNextButton();
    }
    /// <summary>
    /// Any assigned task gets its end time set to 0; with no task assigned, nothing happens.
    /// </summary>
    public void OnClickOutOfCashButton()
    {
        if (Constants.isTaskAssigned)
        {
            Constants.endTimeForActiveTask = 0;
        }
    }
}
