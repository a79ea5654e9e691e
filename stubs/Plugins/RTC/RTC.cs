// Stand-in for the RTC tank kit: the tank and its camera hold their body, exit point and target; nothing is driven or followed.
using UnityEngine;

public class RTC_TankController : MonoBehaviour
{
    public Rigidbody objectRigidbody;
    public Transform GetOutPosition;

    void Awake()
    {
        objectRigidbody = GetComponent<Rigidbody>();
    }
}

public class RTC_MainCamera : MonoBehaviour
{
    public GameObject target { get; private set; }

    public void SetTarget(GameObject target)
    {
        this.target = target;
    }
}
