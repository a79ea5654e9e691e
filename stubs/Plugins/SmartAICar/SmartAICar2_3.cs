// Stand-in for the smart AI car kit: SmartAICar2_3 holds its targets, navigator and body; nothing is driven.
using UnityEngine;

public class SmartAICar2_3 : MonoBehaviour
{
    public Transform[] targets;
    public Behaviour navigator;
    public Rigidbody Mechanics;

    public void AssignTarget(Transform[] targets)
    {
        this.targets = targets;
    }
}
