// Stand-in for the smart AI car kit: SmartAICar2_3 holds its targets, navigator and body and, while enabled, drives its car
// straight toward the first target (turning to face it) until it stands beside it; no steering, traffic or physics.
using UnityEngine;

public class SmartAICar2_3 : MonoBehaviour
{
    public Transform[] targets;
    public Behaviour navigator;
    public Rigidbody Mechanics;
    const float speed = 15f, stoppingDistance = 3f;

    public void AssignTarget(Transform[] targets)
    {
        this.targets = targets;
    }

    void Update()
    {
        if (targets == null || targets.Length == 0 || !targets[0]) return;
        Vector3 to = targets[0].position - transform.position;
        to.y = 0;
        if (to.magnitude <= stoppingDistance) return;
        transform.rotation = Quaternion.LookRotation(to);
        transform.position += to.normalized * Mathf.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
    }
}
