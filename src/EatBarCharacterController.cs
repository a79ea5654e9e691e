/*
 * Holds the scene's characters in two sets, walking models and seated eating models, plus the
 * waitresses and the exit trigger, and sets up at Start which of them are visible. EatBarHUDScript
 * swaps between the two sets and fills the Animator fields in its own Start from the matching
 * objects.
 */
using UnityEngine;

public class EatBarCharacterController : MonoBehaviour
{
    public GameObject Player;
    public GameObject EatingPlayer;
    public GameObject EatingWife;
    public GameObject EatingBoy;
    public GameObject EatingGirl;
    public GameObject Wife;
    public GameObject Boy;
    public GameObject Girl;
    public GameObject Waitress;
    public GameObject Waitress1;
    public GameObject WalkingWaitress;

    public Animator playerEatingAnimator;
    public Animator WaitressAnimator;
    public Animator EatingWifeAnimator;
    public Animator EatingBoyAnimator;
    public Animator EatingGirlAnimator;
    public Animator Waitress1Animator;


    public GameObject ExitingTrigger;

    // Start is called before the first frame update
    void Start()
    {
        // The family and Waitress1 stay active, and ExitingTrigger is hidden, only when the
        // assigned task is Home_FamilyToRestaurant. In every other case the family and Waitress1
        // are hidden and ExitingTrigger keeps its scene state.
        if (Constants.isTaskAssigned)
        {
            if (Constants.currentTask == TaskName.Home_FamilyToRestaurant)
            {
                ExitingTrigger.SetActive(false);
            }
            else
            {
                Wife.SetActive(false);
                Boy.SetActive(false);
                Girl.SetActive(false);
                Waitress1.SetActive(false);
            }
        }
        else if (!Constants.isTaskAssigned)
        {
            Wife.SetActive(false);
            Boy.SetActive(false);
            Girl.SetActive(false);
            Waitress1.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Swaps the standing Waitress1 for the WalkingWaitress object; EatBarHUDScript calls this when
    /// the welcome conversation ends.
    /// </summary>
    public void ActivateWalkingWaitress()
    {
        Waitress1.SetActive(false);
        WalkingWaitress.SetActive(true);
    }
}
