/*
 * Drives a NavMeshAgent-based attacker that chases the player and, once within ThresholdDistance,
 * stops and fires its child Weapon, while its height stays pinned at HeightToMaintain. Update runs
 * Chase or Arrived according to state. LateUpdate clamps the height and then refreshes Distance,
 * so each Update decides on the previous frame's distance. A fighting jet that falls out of range
 * goes back to chasing after a 1.5 second delay.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class FlightAITest : UnityBase
{
    public UnityEngine.NavMeshAgent agent;
    public Transform Target;
    public float ThresholdDistance = 10;
    public CarStates state = CarStates.CHASING;
    public float Distance;
    public float HeightToMaintain =9;
    public bool IsFollwing = false;
    public bool IsFightingJet = true;
    WelviRa.Weapon weapon;

    private void Awake()
    {
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        if (GetComponentInChildren<WelviRa.Weapon>())
        {
            weapon = GetComponentInChildren<WelviRa.Weapon>();
        }

        // OnEnable, which runs right after Awake for an active object, has already set Target by
        // the time this delayed start sets the first destination.
        Invoke("StartChase", 0.5f);
    }

    void StartChase()
    {
        state = CarStates.CHASING;
        if(Target)
            agent.SetDestination(Target.position);        
    }
    void Chase()
    {
        // Chase re-aims the agent at the player every frame only while IsFollwing is set;
        // StartChase alone sets the destination once.
        if (IsFollwing)
        {
            Toggle_Chase(true);
        }
        
        if (Distance <= ThresholdDistance)
        {
            SwitchToArrivedState();
        }
    }
    public void SwitchToArrivedState()
    {
        Debug.Log("Arrived");
        state = CarStates.ARRIVED;
        Toggle_Chase(false);
    }
    /// <summary>
    /// Turning chase off stops and disables the agent. Turning it on enables and resumes the agent,
    /// then sets the destination to the player's current position.
    /// </summary>
    public void Toggle_Chase(bool chase)
    {
        IsFollwing = chase;

        if (!chase)
        {
            agent.Stop();
        }
        else
        {
            agent.enabled = true;
            agent.Resume();
        }
        agent.enabled = chase;
        Transform target = chase ? WelviRa.ManagerOperations.instance.player.transform : null;
        if (agent.enabled)
        {
            agent.SetDestination(target.position);
        }

        
    }
    void SwitchToChase()
    {
        state = CarStates.CHASING;
        Toggle_Chase(true);
    }
    void OnEnable()
    {
        AssignTarget();        
    }
    void AssignTarget()
    {
        Target = WelviRa.ManagerOperations.instance.player.transform;
    }

    void Arrived()
    {
        
        if (IsFollwing)
        {
            Toggle_Chase(false);
        }
        if(weapon)
        {
            // StartFire returns false during the fire-plus-reload cooldown, so calling it every
            // frame fires at most once per cycle; only non-rocket shots apply the flat 30 damage
            // here.
            var fired = weapon.StartFire(null);
            if (!weapon.IsRocketLauncher && fired)
            {
                Debug.Log("Hit Target");
                if (Target.GetComponent<CharacterHealthManager>())
                {
                    Target.GetComponent<CharacterHealthManager>().ApplyDamage(30, WelviRa.DamageType.Weapon);
                }
            }
        }
        if (IsFightingJet && Distance > ThresholdDistance)
        {
            // The IsInvoking guard stops repeated out-of-range frames from queuing several chase
            // restarts.
            if (!IsInvoking(SwitchToChase))
            {
                Invoke(SwitchToChase, 1.5f);
            }
        }
    }



    void Update()
    {
        switch (state)
        {
            case CarStates.CHASING:
                Chase();
                break;
            case CarStates.ARRIVED:
                Arrived();
                break;
        }
    }

    void LateUpdate()
    {
        Vector3 tPost = transform.position;
        transform.position = new Vector3(tPost.x, HeightToMaintain, tPost.z);
        Distance = DistanceFromTarget();
    }

    public float DistanceFromTarget()
    {
        // The comparison point is lowered by HeightToMaintain, which is y 0 after the clamp in
        // LateUpdate: a craft at (3, 9, 4) with its target at (0, 0, 0) gives 5.
        return Vector3.Distance(Target.position, new Vector3(transform.position.x, transform.position.y - HeightToMaintain, transform.position.z));
    }
}
