/*
 * Runs the dance-bar scene's conversations and short activities. Trigger scripts call
 * StartGirlConversation or one of the two wife-conversation starters. Each starter hides the
 * free-roaming player, switches to staged talking models and a dialogue camera, and shows the
 * first line. Each Next or Reject click then advances the shared CurrentDialogue counter, and some
 * steps hide Next and auto-advance after two seconds through a coroutine. An accepted offer leads
 * into a dance or drink coroutine that swaps in activity models and a camera for a fixed time.
 * Every path ends in SetPlayerPosition and RePositionPlayer, which restore the player at the spawn
 * point and may store the activity-complete result and deactivate this HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DanceBarHudScript : MonoBehaviour
{

    //--Public--//   
    public DanceBarCharacterManager charactermanager;
    /// <summary>
    /// Free-roaming player. It is deactivated for each conversation and reactivated at
    /// PlayerSpawnPosition's position and rotation once the conversation or activity ends.
    /// </summary>
    public GameObject Player;
    public GameObject PlayerSpawnPosition;
    /// <summary>
    /// In this class it is only cleared, in RePositionPlayer, when a conversation or activity has
    /// fully ended.
    /// </summary>
    public bool IsTriggered;


    /// <summary>
    /// On/Off image pairs mark the speaker: each dialogue step shows the talking side's On image
    /// and the listening side's Off image.
    /// </summary>
    public Image PlayerDialogueOn;
    public Image PlayerDialogueOff;
    public Text DialogueText;
    public Image DialogueOverlay;
    public Dialogues dialogues;
    public GameObject PlayerController;

    /// <summary>
    /// Activity cameras. SetPlayerPosition turns both off, together with the wife and girl
    /// conversation cameras.
    /// </summary>
    public Camera DancingCamera;
    public Camera DrinkingCamera;

    /// <summary>
    /// Step counter shared by the girl and wife dialogues. Every start method resets it to 0 and
    /// then moves it to 1, and Next/Reject clicks advance it from there, so a leftover value from
    /// an earlier conversation never carries over.
    /// </summary>
    private int CurrentDialogue = 0;

    private System.Random random;
    private int num;

    public Text CoinsText;

    #region GenericSceneFunctions

    void Start()
    {
        // Coins are shown as "$ " followed by UserPrefs.totalCoins, written once when the scene
        // starts.
        CoinsText.text = "$ " + UserPrefs.totalCoins;
        random = new System.Random();

        // The hint appears only while the wife-to-dance-club task is the assigned task.
        if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Home_WifeToDanceClub)
        {
            GTTInfoManager.instance.ActivateInfo(InfoState.Top, "Go to dance stage or bar side with wife.");
        }

        SoundManager.Instance.GamePlayDanceBarBgSound();
    }


    void Update()
    {

    }
    #endregion GenericSceneFunctions

    #region GirlDialogues

    [Header("Girl Activities")]
    public Image GirlDialogueOn;
    public Image GirlDialogueOff;
    public Camera GirlCamera;

    public Button GirlDialogueNextButton;
    public Button GirlDialogueRejectButton;


    /// <summary>
    /// Zero-based girl index for the character manager. The GirlTrigger scripts pass 1 to 4, so it
    /// ranges from 0 to 3.
    /// </summary>
    private int ActivityGirlNumber;

    public void StartGirlConversation(int value)
    {
        // For example, GirlTrigger3 passes 3, which gives index 2.
        ActivityGirlNumber = value - 1;

        charactermanager.DisableGirls(ActivityGirlNumber);
        charactermanager.DisableGirlTrigger(ActivityGirlNumber);

        // Girl triggers stay off for the whole conversation. The dance and drink coroutines later
        // switch this girl and her trigger back on.
        charactermanager.SetGirlsTriggers(false);

        FadeInFadeOut.instance.FadeIn();

        CurrentDialogue = 0;

        this.PlayerController.SetActive(false);

        Player.SetActive(false);


        charactermanager.EnablePlayer(ActivityGirlNumber);

        charactermanager.SetTalkingPlayerWithGirlCamera(true, ActivityGirlNumber);

        PlayerDialogueOn.gameObject.SetActive(true);
        GirlDialogueOff.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);

        charactermanager.SetTalkingPlayerWithGirlAnimator(true);

        DialogueText.text = ConstantTexts.DanceBar_PlayerDialoguesWithGirl[0];

        GirlDialogueNextButton.gameObject.SetActive(true);

        CurrentDialogue++;
    }

    /// <summary>
    /// Three-step handler driven by CurrentDialogue. Step 1 shows the girl's reply. Step 2 is the
    /// player's acceptance. Step 3 closes the dialogue and either starts the activity or restores
    /// the player. Steps 2 and 3 can also be reached through the reject handler and the two-second
    /// auto-advance.
    /// </summary>
    public void OnClickGirlDialogueNextButton()
    {
        SoundManager.Instance.PlayTickSound();

        if (CurrentDialogue == 1)
        {
            num = random.Next(0, 2);

            PlayerDialogueOn.gameObject.SetActive(false);
            GirlDialogueOff.gameObject.SetActive(false);
            PlayerDialogueOff.gameObject.SetActive(true);

            charactermanager.SetTalkingPlayerWithGirlAnimator(false);

            charactermanager.SetGirlsAnimator(true);
            GirlDialogueOn.gameObject.SetActive(true);

            // A reply value of 0 is a dance offer with only an "Ok" button, so the player can only
            // accept. Any other value is a drink offer that also shows Reject and relabels Next as
            // "Accept".
            if (Constants.DanceBarGirlReply == 0)
            {
                DialogueText.text = ConstantTexts.DanceBar_GirlDialoguesWithPlayer[0];
                GirlDialogueNextButton.GetComponentInChildren<Text>().text = "Ok";
            }
            else
            {
                DialogueText.text = ConstantTexts.DanceBar_GirlDialoguesWithPlayer[1];
                GirlDialogueRejectButton.gameObject.SetActive(true);
                GirlDialogueNextButton.GetComponentInChildren<Text>().text = "Accept";
            }

            CurrentDialogue++;
        }

        else if (CurrentDialogue == 2)
        {
            GirlDialogueOff.gameObject.SetActive(true);
            PlayerDialogueOn.gameObject.SetActive(true);
            PlayerDialogueOff.gameObject.SetActive(false);
            GirlDialogueOn.gameObject.SetActive(false);

            charactermanager.SetTalkingPlayerWithGirlAnimator(true);
            charactermanager.SetGirlsAnimator(false);

            GirlDialogueNextButton.GetComponentInChildren<Text>().text = "Next";
            GirlDialogueRejectButton.gameObject.SetActive(false);
            DialogueText.text = ConstantTexts.DanceBar_PlayerDialoguesWithGirl[1];
            CurrentDialogue++;
            GirlOfferAccepted = true;
            // The analytics event is sent only on level 1.
            if (UserPrefs.currentLevel == 1)
            {
                GAManager.Instance.LogDesignEvent("Gameplay:AcceptPressed:Activity");
            }

            // Next is hidden so the player cannot skip ahead. NextGirlDialogueWait calls this
            // handler again after 2 s, which is now step 3.
            GirlDialogueNextButton.gameObject.SetActive(false);

            StartCoroutine(NextGirlDialogueWait());
        }
        else if (CurrentDialogue == 3)
        {
            // Step 3 is reached only by auto-advance, after either an accept or a reject. All
            // dialogue UI is hidden first.
            charactermanager.SetTalkingPlayerWithGirlAnimator(false);
            charactermanager.SetGirlsAnimator(false);
            GirlDialogueOff.gameObject.SetActive(false);
            PlayerDialogueOn.gameObject.SetActive(false);
            PlayerDialogueOff.gameObject.SetActive(false);
            GirlDialogueOn.gameObject.SetActive(false);
            GirlDialogueNextButton.gameObject.SetActive(false);
            GirlDialogueRejectButton.gameObject.SetActive(false);
            DialogueOverlay.gameObject.SetActive(false);
            DialogueText.gameObject.SetActive(false);

            FadeInFadeOut.instance.FadeOut();

            if (GirlOfferAccepted)
            {
                if (Constants.DanceBarGirlReply == 0)
                {
                    Constants.currentTask = TaskName.DanceBar_DanceActivity;
                    // The deadline is 5 * 60 = 300 seconds after the current Time.time. Setting
                    // isTaskAssigned also stops the GirlTrigger scripts, which fire only when no
                    // task is assigned.
                    Constants.endTimeForActiveTask = Time.time + 5 * 60;
                    Constants.isTaskAssigned = true;

                    StartCoroutine(StartDanceWithGirl());
                }
                else if (Constants.DanceBarGirlReply == 1)
                {
                    Constants.currentTask = TaskName.DanceBar_DrinkActivity;
                    Constants.endTimeForActiveTask = Time.time + 5 * 60;
                    Constants.isTaskAssigned = true;

                    StartCoroutine(StartDrinkingWithGirl());
                }

                // ActivityStart runs for both activity types, after the matching coroutine has
                // been started.
                GTTSceneManager.instance.ActivityStart();
                // Flips 0 to 1 or 1 to 0 so the next girl makes the other offer. For example,
                // after a dance (0) the next girl offers drinking (1). The same flip happens on a
                // decline.
                Constants.DanceBarGirlReply = (Constants.DanceBarGirlReply + 1) % 2;
            }
            else
            {
                Constants.DanceBarGirlReply = (Constants.DanceBarGirlReply + 1) % 2;

                // Declined: no task is assigned, and the player is restored straight away.
                StartCoroutine(SetPlayerPosition());
            }

        }
    }

    /// <summary>
    /// Auto-advance for the player's answer lines. It re-enters the same handler, so the current
    /// CurrentDialogue value picks the next step.
    /// </summary>
    IEnumerator NextGirlDialogueWait()
    {
        yield return new WaitForSeconds(2f);
        OnClickGirlDialogueNextButton();
    }

    /// <summary>
    /// First, 2 s pass with the dancing music on. Then FadeIn is called and the talking models and
    /// camera are swapped for the dancing player, the chosen girl and DancingCamera. The dance
    /// lasts 10 s before bar music returns.
    /// </summary>
    IEnumerator StartDanceWithGirl()
    {
        SoundManager.Instance.GamePlayDancingBgSound();

        yield return new WaitForSeconds(2f);

        FadeInFadeOut.instance.FadeIn();

        charactermanager.SetTalkingPlayerWithGirlCamera(false, ActivityGirlNumber);
        charactermanager.SetTalkingPlayerWithGirl(false);

        charactermanager.DancingPlayer.SetActive(true);
        charactermanager.SetDancingGirl(true, ActivityGirlNumber);

        DancingCamera.gameObject.SetActive(true);

        yield return new WaitForSeconds(10f);

        FadeInFadeOut.instance.FadeOut();

        SoundManager.Instance.GamePlayDanceBarBgSound();

        // The girls and this girl's trigger come back before the player is restored, undoing what
        // StartGirlConversation disabled.
        charactermanager.SetGirls(true);
        charactermanager.SetGirlTriggers(true, ActivityGirlNumber);

        StartCoroutine(SetPlayerPosition());
    }

    /// <summary>
    /// Same sequence as the dance, but the activity lasts 4 s and the background music is left
    /// unchanged.
    /// </summary>
    IEnumerator StartDrinkingWithGirl()
    {
        yield return new WaitForSeconds(2f);

        FadeInFadeOut.instance.FadeIn();

        charactermanager.SetTalkingPlayerWithGirlCamera(false, ActivityGirlNumber);
        charactermanager.SetTalkingPlayerWithGirl(false);

        charactermanager.DrinkingPlayer.SetActive(true);
        charactermanager.SetDrinkingGirls(true, ActivityGirlNumber);

        DrinkingCamera.gameObject.SetActive(true);

        yield return new WaitForSeconds(4f);

        FadeInFadeOut.instance.FadeOut();

        charactermanager.SetGirls(true);
        charactermanager.SetGirlTriggers(true, ActivityGirlNumber);

        StartCoroutine(SetPlayerPosition());
    }

    public void OnClickGirlDialogueRejectButton()
    {
        if (UserPrefs.currentLevel == 1)
        {
            GAManager.Instance.LogDesignEvent("Gameplay:DeclinePressed:Activity");
        }
        SoundManager.Instance.PlayTickSound();

        GirlDialogueOff.gameObject.SetActive(true);
        PlayerDialogueOn.gameObject.SetActive(true);
        PlayerDialogueOff.gameObject.SetActive(false);
        GirlDialogueOn.gameObject.SetActive(false);

        charactermanager.SetTalkingPlayerWithGirlAnimator(true);
        charactermanager.SetGirlsAnimator(false);

        GirlDialogueNextButton.GetComponentInChildren<Text>().text = "Next";
        GirlDialogueRejectButton.gameObject.SetActive(false);
        DialogueText.text = ConstantTexts.DanceBar_PlayerDialoguesWithGirl[2];
        CurrentDialogue++;
        GirlOfferAccepted = false;

        GirlDialogueNextButton.gameObject.SetActive(false);

        StartCoroutine(NextGirlDialogueWait());
    }

    #endregion GirlDialogues


    #region WifeDialogues

    [Header("Wife Activities")]
    public Image WifeDialogueOn;
    public Image WifeDialogueOff;
    public Camera WithWifeCamera1;
    public Camera WithWifeCamera2;
    public Button WifeDialogueNextButton;
    public Button WifeDialogueRejectButton;

    public void StartWifeDrinkingConversation()
    {

        charactermanager.DrinkTrigger.SetActive(false);
        charactermanager.Wife.SetActive(false);
        charactermanager.TalkingWithWifePlayer.SetActive(true);
        charactermanager.TalkingWife.SetActive(true);

        // Outcome flags are cleared first. The offer type is set at the end, and step 2 of the
        // wife handler reads it to pick the activity.
        WifeOfferAccepted = false;
        IsDrinkingOffer = false;
        IsDancingOffer = false;

        FadeInFadeOut.instance.FadeIn();

        CurrentDialogue = 0;

        this.PlayerController.SetActive(false);

        Player.SetActive(false);

        charactermanager.TalkingWithWifePlayer.SetActive(true);
        charactermanager.TalkingWife.SetActive(true);

        WithWifeCamera1.gameObject.SetActive(true);

        PlayerDialogueOff.gameObject.SetActive(true);
        WifeDialogueOn.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);

        // Only the wife's talking bool is set here. The player's bool is switched on when the
        // player answers.
        charactermanager.TalkingWifeAnimator.SetBool("StartTalking", true);

        DialogueText.text = ConstantTexts.DanceBar_WifeDialoguesWithPlayer[0];

        WifeDialogueNextButton.gameObject.SetActive(true);
        WifeDialogueNextButton.GetComponentInChildren<Text>().text = "Accept";
        WifeDialogueRejectButton.gameObject.SetActive(true);

        CurrentDialogue++;

        IsDancingOffer = false;
        IsDrinkingOffer = true;
    }

    public void StartWifeDancingConversation()
    {
        charactermanager.DanceTrigger.SetActive(false);
        charactermanager.Wife.SetActive(false);

        WifeOfferAccepted = false;
        IsDrinkingOffer = false;
        IsDancingOffer = false;

        FadeInFadeOut.instance.FadeIn();

        CurrentDialogue = 0;

        this.PlayerController.SetActive(false);

        Player.SetActive(false);

        charactermanager.TalkingWithWifePlayer.SetActive(true);
        charactermanager.TalkingWife.SetActive(true);

        WithWifeCamera2.gameObject.SetActive(true);

        PlayerDialogueOff.gameObject.SetActive(true);
        WifeDialogueOn.gameObject.SetActive(true);
        DialogueOverlay.gameObject.SetActive(true);
        DialogueText.gameObject.SetActive(true);

        charactermanager.TalkingWifeAnimator.SetBool("StartTalking", true);

        DialogueText.text = ConstantTexts.DanceBar_WifeDialoguesWithPlayer[1];

        WifeDialogueNextButton.gameObject.SetActive(true);
        WifeDialogueNextButton.GetComponentInChildren<Text>().text = "Accept";
        WifeDialogueRejectButton.gameObject.SetActive(true);

        CurrentDialogue++;

        IsDancingOffer = true;
        IsDrinkingOffer = false;
    }

    public void OnClickWifeDialogueNextButton()
    {
        SoundManager.Instance.PlayTickSound();
        if (CurrentDialogue == 1)
        {

            PlayerDialogueOff.gameObject.SetActive(false);
            WifeDialogueOn.gameObject.SetActive(false);
            PlayerDialogueOn.gameObject.SetActive(true);
            WifeDialogueOff.gameObject.SetActive(true);

            // The player's talking bool goes on and the wife's goes off, matching the swap of
            // speech images above.
            charactermanager.TalkingWithWifeAnimator.SetBool("StartTalking", true);
            charactermanager.TalkingWifeAnimator.SetBool("StartTalking", false);

            WifeDialogueNextButton.GetComponentInChildren<Text>().text = "Next";
            WifeDialogueRejectButton.gameObject.SetActive(false);
            DialogueText.text = ConstantTexts.DanceBar_PlayerDialoguesWithWife[0];
            CurrentDialogue++;
            WifeOfferAccepted = true;
            if (UserPrefs.currentLevel == 1)
            {
                GAManager.Instance.LogDesignEvent("Gameplay:AcceptPressed:Activity");
            }

            WifeDialogueNextButton.gameObject.SetActive(false);

            StartCoroutine(NextWifeDialogueWait());
        }
        else
        if (CurrentDialogue == 2)
        {
            // Exactly one of IsDancingOffer and IsDrinkingOffer was set by the starter that opened
            // this conversation, and it picks the coroutine.
            if (WifeOfferAccepted)
            {
                if (IsDancingOffer)
                {
                    charactermanager.TalkingWithWifeAnimator.SetBool("StartTalking", false);
                    charactermanager.TalkingWifeAnimator.SetBool("StartTalking", false);

                    WifeDialogueOff.gameObject.SetActive(false);
                    PlayerDialogueOn.gameObject.SetActive(false);
                    PlayerDialogueOff.gameObject.SetActive(false);
                    WifeDialogueOn.gameObject.SetActive(false);
                    WifeDialogueNextButton.gameObject.SetActive(false);
                    WifeDialogueRejectButton.gameObject.SetActive(false);
                    DialogueOverlay.gameObject.SetActive(false);
                    DialogueText.gameObject.SetActive(false);

                    FadeInFadeOut.instance.FadeOut();

                    StartCoroutine(StartDanceWithWife());
                }
                else if (IsDrinkingOffer)
                {
                    charactermanager.TalkingWithWifeAnimator.SetBool("StartTalking", false);
                    charactermanager.TalkingWifeAnimator.SetBool("StartTalking", false);

                    WifeDialogueOff.gameObject.SetActive(false);
                    PlayerDialogueOn.gameObject.SetActive(false);
                    PlayerDialogueOff.gameObject.SetActive(false);
                    WifeDialogueOn.gameObject.SetActive(false);
                    WifeDialogueNextButton.gameObject.SetActive(false);
                    WifeDialogueRejectButton.gameObject.SetActive(false);
                    DialogueOverlay.gameObject.SetActive(false);
                    DialogueText.gameObject.SetActive(false);

                    FadeInFadeOut.instance.FadeOut();

                    StartCoroutine(StartDrinkingWithWife());
                }
            }
            else
            {
                // Declined: the UI is cleared and the player restored with no activity. Because
                // WifeOfferAccepted stays false, RePositionPlayer records no completion.
                charactermanager.TalkingWithWifeAnimator.SetBool("StartTalking", false);
                charactermanager.TalkingWifeAnimator.SetBool("StartTalking", false);
                WifeDialogueOff.gameObject.SetActive(false);
                PlayerDialogueOn.gameObject.SetActive(false);
                PlayerDialogueOff.gameObject.SetActive(false);
                WifeDialogueOn.gameObject.SetActive(false);
                WifeDialogueNextButton.gameObject.SetActive(false);
                WifeDialogueRejectButton.gameObject.SetActive(false);
                DialogueOverlay.gameObject.SetActive(false);
                DialogueText.gameObject.SetActive(false);

                FadeInFadeOut.instance.FadeOut();

                StartCoroutine(SetPlayerPosition());
            }
        }
    }

    /// <summary>
    /// Auto-advance for the wife dialogue. It re-enters the Next handler at step 2.
    /// </summary>
    IEnumerator NextWifeDialogueWait()
    {
        yield return new WaitForSeconds(2f);
        OnClickWifeDialogueNextButton();
    }

    public void OnClickWifeDialogueRejectButton()
    {
        if (UserPrefs.currentLevel == 1)
        {
            GAManager.Instance.LogDesignEvent("Gameplay:DeclinePressed:Activity");
        }
        SoundManager.Instance.PlayTickSound();

        PlayerDialogueOff.gameObject.SetActive(false);
        WifeDialogueOn.gameObject.SetActive(false);
        PlayerDialogueOn.gameObject.SetActive(true);
        WifeDialogueOff.gameObject.SetActive(true);

        charactermanager.TalkingWithWifeAnimator.SetBool("StartTalking", true);
        charactermanager.TalkingWifeAnimator.SetBool("StartTalking", false);

        WifeDialogueNextButton.GetComponentInChildren<Text>().text = "Next";
        WifeDialogueRejectButton.gameObject.SetActive(false);
        DialogueText.text = ConstantTexts.DanceBar_PlayerDialoguesWithWife[1];
        CurrentDialogue++;
        WifeOfferAccepted = false;

        WifeDialogueNextButton.gameObject.SetActive(false);

        StartCoroutine(NextWifeDialogueWait());
    }

    /// <summary>
    /// Clears the info banner, waits 2 s, calls FadeIn, then swaps the talking models and
    /// WithWifeCamera2 for the dancing player, the wife and DancingCamera for 10 s. No girls or
    /// triggers are restored here, and bar music is not replayed. RePositionPlayer switches to the
    /// gameplay background sound when it completes the wife task.
    /// </summary>
    IEnumerator StartDanceWithWife()
    {
        SoundManager.Instance.GamePlayDancingBgSound();
        GTTInfoManager.instance.DeactivateInfo();
        yield return new WaitForSeconds(2f);

        FadeInFadeOut.instance.FadeIn();

        WithWifeCamera2.gameObject.SetActive(false);
        charactermanager.TalkingWithWifePlayer.SetActive(false);
        charactermanager.TalkingWife.SetActive(false);
        charactermanager.DancingPlayer.SetActive(true);
        charactermanager.DancingWife.SetActive(true);

        DancingCamera.gameObject.SetActive(true);

        yield return new WaitForSeconds(10f);

        FadeInFadeOut.instance.FadeOut();

        StartCoroutine(SetPlayerPosition());
    }

    /// <summary>
    /// Same as the wife dance, but with the drinking models, WithWifeCamera1 turned off, a 4 s
    /// activity and no change of music.
    /// </summary>
    IEnumerator StartDrinkingWithWife()
    {
        GTTInfoManager.instance.DeactivateInfo();
        yield return new WaitForSeconds(2f);

        FadeInFadeOut.instance.FadeIn();

        WithWifeCamera1.gameObject.SetActive(false);
        charactermanager.TalkingWithWifePlayer.SetActive(false);
        charactermanager.TalkingWife.SetActive(false);
        charactermanager.DrinkingPlayer.SetActive(true);
        charactermanager.DrinkingWife.SetActive(true);

        DrinkingCamera.gameObject.SetActive(true);

        yield return new WaitForSeconds(4f);

        FadeInFadeOut.instance.FadeOut();

        StartCoroutine(SetPlayerPosition());
    }
    #endregion 
    /// <summary>
    /// Shared ending for every path. It calls FadeOut, waits 2 s, re-enables the controller and
    /// player at the spawn point, turns off every activity and conversation camera whichever was
    /// on, and then runs RePositionPlayer.
    /// </summary>
    IEnumerator SetPlayerPosition()
    {
        FadeInFadeOut.instance.FadeOut();

        yield return new WaitForSeconds(2f);

        this.PlayerController.SetActive(true);
        // Position and rotation are copied before SetActive(true), so the player appears directly
        // at the spawn point.
        Player.transform.position = PlayerSpawnPosition.transform.position;
        Player.transform.rotation = PlayerSpawnPosition.transform.rotation;
        Player.SetActive(true);

        DancingCamera.gameObject.SetActive(false);
        DrinkingCamera.gameObject.SetActive(false);
        WithWifeCamera1.gameObject.SetActive(false);
        WithWifeCamera2.gameObject.SetActive(false);
        GirlCamera.gameObject.SetActive(false);

        RePositionPlayer();
    }
    /// <summary>
    /// Conversation outcome flags. The start methods and dialogue handlers set them, and the
    /// closing steps and RePositionPlayer read them.
    /// </summary>
    private bool GirlOfferAccepted = false;
    private bool WifeOfferAccepted = false;
    private bool IsDancingOffer = false;
    private bool IsDrinkingOffer = false;
    /// <summary>
    /// Final step. It calls FadeIn and clears IsTriggered, then checks whether the finished
    /// activity completes the current task, and always ends with ResetCharacters.
    /// </summary>
    private void RePositionPlayer()
    {
        FadeInFadeOut.instance.FadeIn();

        IsTriggered = false;

        // The wife task counts as done only when the wife accepted. The task stays
        // Home_WifeToDanceClub, so the activity-task check below does not also match.
        if (Constants.currentTask == TaskName.Home_WifeToDanceClub && WifeOfferAccepted == true)
        {
            this.PlayerController.SetActive(false);
            Constants.showLevelCompleteOnSceneChange = false;
            SoundManager.Instance.GamePlayBgSound();

            // The completion message and the 1200 reward are stored in Constants. Deactivating
            // this HUD object stops its coroutines, but this method still runs on to
            // ResetCharacters.
            Constants.msgLevelComplete = "Activity Completed.";
            Constants.rewardLevelComplete = 1200;
            gameObject.SetActive(false);
        }

        if (Constants.isTaskAssigned)
        {
            // These tasks are set only in step 3 of the girl dialogue when an offer was accepted,
            // so a declined girl offer never reaches this branch.
            if (Constants.currentTask == TaskName.DanceBar_DanceActivity || Constants.currentTask == TaskName.DanceBar_DrinkActivity)
            {
                this.PlayerController.SetActive(false);
                Constants.showLevelCompleteOnSceneChange = false;
                SoundManager.Instance.GamePlayBgSound();
                Constants.msgLevelComplete = "Activity Completed.";
                Constants.rewardLevelComplete = 1200;
                gameObject.SetActive(false);
            }
        }

        charactermanager.ResetCharacters();
    }
}
