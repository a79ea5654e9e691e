// Stand-in for Invector's third-person camera: it holds its target, distance and lock; nothing is followed.
using UnityEngine;

public class vThirdPersonCamera : MonoBehaviour
{
    public Transform target { get; private set; }
    public float defaultDistance;
    public bool lockCamera;

    public void SetTarget(Transform target)
    {
        this.target = target;
    }
}
