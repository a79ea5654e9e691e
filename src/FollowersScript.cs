/*
 * Steers a NavMeshAgent toward the object tagged Player and sets the animator's Reached flag while
 * that object is inside this trigger.
 */
using UnityEngine;

public class FollowersScript : MonoBehaviour
{
    private Transform target;
    private UnityEngine.NavMeshAgent nav;
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        nav = GetComponent<UnityEngine.NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The destination is reset every frame because the player keeps moving.
        nav.SetDestination(target.position);
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            animator.SetBool("Reached", true);
        }
    }

    public void OnTriggerExit(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            animator.SetBool("Reached", false);
        }
    }
}
