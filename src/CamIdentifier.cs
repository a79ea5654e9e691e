using UnityEngine;

// Marks the seat point inside a tank or helicopter where the rider is placed.
public class CamIdentifier : MonoBehaviour
{
}
