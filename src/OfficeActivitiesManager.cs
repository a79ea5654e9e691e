/*
 * Chooses which office activity is live in the scene from the employment flag and the saved
 * counter UserPrefs.OfficeRoundRobin, and offers bulk switches for the boss, talking-player,
 * trigger and camera groups that OfficeHUDScript drives during conversations. Start picks the
 * activity and caches the animators. ResetTrigger reapplies the same counter-to-activity mapping
 * after a conversation, when the counter may have moved on. The counter maps 0 to the printer, 1
 * to client pickup, 2 to cash deposit and 3 to client to lunch. Any other value while employed
 * leaves the activity objects as the scene set them.
 */
using UnityEngine;

public class OfficeActivitiesManager : MonoBehaviour
{
    public OfficeHUDScript HUD;
    public GameObject PlayerCashBox;
    public GameObject ClientToBossTrigger;
    public GameObject[] Boss;
    public GameObject[] TalkingPlayer;
    public Animator[] TalkingPlayerAnimator;
    public Animator[] BossAnimator;
    public GameObject[] BossTriggers;
    public Camera[] Cameras;
    public GameObject ClientToLunch;
    public GameObject PrinterActivity;
    public GameObject PickUpClient;
    public GameObject DepositCash;
    public GameObject InterviewActivity;
    public GameObject ClientBossCutScene;


    void Start()
    {
        if (!UserPrefs.isEmployed)
        {
            InterviewActivity.SetActive(true);

            ClientToLunch.SetActive(false);
            PrinterActivity.SetActive(false);
            PickUpClient.SetActive(false);
            DepositCash.SetActive(false);
        }
        else
        {
            // Each employed branch switches on one activity and hides the interview, so only the
            // turn chosen by the counter is reachable.
            if (UserPrefs.OfficeRoundRobin == 3)
            {
                InterviewActivity.SetActive(false);

                ClientToLunch.SetActive(true);
                PrinterActivity.SetActive(false);
                PickUpClient.SetActive(false);
                DepositCash.SetActive(false);
            }
            else if (UserPrefs.OfficeRoundRobin == 0)
            {
                InterviewActivity.SetActive(false);

                ClientToLunch.SetActive(false);
                PrinterActivity.SetActive(true);
                PickUpClient.SetActive(false);
                DepositCash.SetActive(false);
            }
            else if (UserPrefs.OfficeRoundRobin == 1)
            {
                InterviewActivity.SetActive(false);

                PickUpClient.SetActive(true);
                ClientToLunch.SetActive(false);
                PrinterActivity.SetActive(false);
                DepositCash.SetActive(false);
            }
            else if (UserPrefs.OfficeRoundRobin == 2)
            {
                InterviewActivity.SetActive(false);

                DepositCash.SetActive(true);
                PickUpClient.SetActive(false);
                ClientToLunch.SetActive(false);
                PrinterActivity.SetActive(false);
            }
        }

        // The animator arrays are rebuilt here from GetComponent, so anything assigned in the
        // inspector is replaced. Their lengths match Boss and TalkingPlayer, which SetBossAnimator
        // and SetPlayerAnimator depend on, so those must not run before Start.
        TalkingPlayerAnimator = new Animator[TalkingPlayer.Length];
        BossAnimator = new Animator[Boss.Length];
        for (int i = 0; i < Boss.Length; i++)
        {
            BossAnimator[i] = Boss [i].GetComponent<Animator>();
        }
        for (int i = 0; i < TalkingPlayer.Length; i++)
        {
            TalkingPlayerAnimator[i] = TalkingPlayer[i].GetComponent<Animator>();
        }

        if (!UserPrefs.isEmployed)
        {
            HUD.InterviewBossGuide.SetActive(true);
        }

        // Accepting the client pickup in OfficeHUDScript stores the task and then advances the
        // counter from 1 to 2. When the scene starts with that task still current, the counter is
        // put back to 1 and saved, PickUpClient is shown, the boss triggers, cash box and office
        // exit are hidden, and the client-to-boss trigger is enabled here and on the HUD.
        if (Constants.currentTask == TaskName.Office_ClientPickUp)
		{
			UserPrefs.OfficeRoundRobin = 1;
            UserPrefs.Save();
			PickUpClient.SetActive(true);
			ClientToLunch.SetActive(false);
			PrinterActivity.SetActive(false);
			DepositCash.SetActive(false);
			SetTriggers(false);
            ClientToBossTrigger.SetActive(true);
            PlayerCashBox.SetActive(false);
            HUD.OfficeExit.SetActive(false);

            HUD.ClientToBossTrigger.SetActive(true);
            SetTriggers(false);
            HUD.PickedUpClient.SetActive(true);
        }
    }


    void Update()
    {
    }

    /// <summary>
    /// Sets StartTalking on every cached boss animator; OfficeHUDScript toggles this opposite to
    /// SetPlayerAnimator so only the current speaker animates.
    /// </summary>
    public void SetBossAnimator(bool value)
    {
        for (int i = 0; i < BossAnimator.Length; i++)
        {
            BossAnimator [i].SetBool("StartTalking",value);
        }
    }

    /// <summary>
    /// Loops by TalkingPlayer.Length but indexes TalkingPlayerAnimator, which Start sized from that
    /// same array.
    /// </summary>
    public void SetPlayerAnimator(bool value)
    {
        for (int i = 0; i < TalkingPlayer.Length; i++)
        {
            TalkingPlayerAnimator [i].SetBool("StartTalking",value);
        }
    }

    /// <summary>
    /// Shows or hides every boss conversation trigger; the HUD turns them off during conversations
    /// and tasks and back on when talking to the boss is allowed again.
    /// </summary>
    public void SetTriggers(bool value)
    {
        for (int i = 0; i < BossTriggers.Length; i++)
        {
            BossTriggers [i].SetActive(value);
        }
    }

    public void SetBoss(bool value)
    {
        for (int i = 0; i < Boss.Length; i++)
        {
            Boss [i].SetActive(value);
        }
    }

    public void SetTalkingPlayer(bool value)
    {
        for (int i = 0; i < TalkingPlayer.Length; i++)
        {
            TalkingPlayer [i].SetActive(value);
        }
    }

    /// <summary>
    /// Toggles the GameObjects that hold the conversation cameras, not just the Camera components.
    /// </summary>
    public void SetCameras(bool value)
    {
        for (int i = 0; i < Cameras.Length; i++)
        {
            Cameras [i].gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Reapplies the counter-to-activity mapping after the player is repositioned. An assigned
    /// printer task first forces the counter back to 0 and saves it, because accepting it already
    /// advanced the counter: accept at 0, counter becomes 1, this resets it to 0, and the printer
    /// stays live until its final step advances the counter again.
    /// </summary>
    public void ResetTrigger()
    {
        if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_Printer)
        {
            InterviewActivity.SetActive(false);

            ClientToLunch.SetActive(false);
            PrinterActivity.SetActive(true);
            PickUpClient.SetActive(false);
            DepositCash.SetActive(false);
            UserPrefs.OfficeRoundRobin = 0;
            UserPrefs.Save();
        }

        // For other tasks the advanced counter shows the following turn, e.g. accepting the pickup
        // at 1 leaves 2 and DepositCash is shown.
        if (UserPrefs.OfficeRoundRobin == 3)
        {
            InterviewActivity.SetActive(false);

            ClientToLunch.SetActive(true);
            PrinterActivity.SetActive(false);
            PickUpClient.SetActive(false);
            DepositCash.SetActive(false);
        }
        else if (UserPrefs.OfficeRoundRobin == 0)
        {
            InterviewActivity.SetActive(false);

            ClientToLunch.SetActive(false);
            PrinterActivity.SetActive(true);
            PickUpClient.SetActive(false);
            DepositCash.SetActive(false);
        }
        else if (UserPrefs.OfficeRoundRobin == 1)
        {
            InterviewActivity.SetActive(false);

            PickUpClient.SetActive(true);
            ClientToLunch.SetActive(false);
            PrinterActivity.SetActive(false);
            DepositCash.SetActive(false);
        }
        else if (UserPrefs.OfficeRoundRobin == 2)
        {
            InterviewActivity.SetActive(false);

            DepositCash.SetActive(true);
            PickUpClient.SetActive(false);
            ClientToLunch.SetActive(false);
            PrinterActivity.SetActive(false);
        }

    }
}
