using UnityEngine;

public class EmployeeTrigger : MonoBehaviour
{
    public HudScript HUD;
    Random num;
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
            if (!HUD.IsTriggered)
            {
                HUD.IsTriggered = true;
                HUD.StartDialogue();
            }
        }
    }
}
