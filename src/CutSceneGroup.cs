using UnityEngine;

// Root of a mission's cut-scene prefab: its shots in play order.
public class CutSceneGroup : MonoBehaviour
{
    public CutSceneCamera[] totalCameras;
}
