using UnityEngine;

// Scene entry point through which pedestrians reach their spawner.
public class PedistriansHandler : MonoBehaviour
{
    public GangsterPedistrianSpwanner spwannerScript;
}
