using UnityEngine;

public class BarEatWaitressTrigger : MonoBehaviour
{
    public EatBarHUDScript HUD;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter (Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            if (Constants.isTaskAssigned && Constants.currentTask == TaskName.Home_FamilyToRestaurant)
            {
                HUD.StartDialogue();
            }
        }
    }
}
