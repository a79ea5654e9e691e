// Stand-in for the helicopter kit: HelicopterController holds its body, entry point and ground state; nothing flies.
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
    public Rigidbody HelicopterModel;
    public Transform EnterPosition;
    public bool IsOnGround;
}
