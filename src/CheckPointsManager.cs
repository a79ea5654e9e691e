using UnityEngine;
using WelviRa;

public class CheckPointsManager : MonoBehaviour {

    public GameObject[] Checkpoints;

    [SerializeField]
    int CurrentCheckPointIndex;
    
	/// <summary>
	/// Checkpoints must not be empty: an int modulo by zero length throws. Moving from 0 to 1 hides
	/// checkpoint 0 and shows 1. With 3 checkpoints, index 2 wraps to 0 and hides checkpoint 2.
	/// </summary>
	public void NextCheckPoint()
    {
        DebugNew.Log("Has Next Checkpoint");

        CurrentCheckPointIndex++;

        CurrentCheckPointIndex %= Checkpoints.Length;

        if (CurrentCheckPointIndex - 1 >= 0)
        {
            Checkpoints[CurrentCheckPointIndex - 1].SetActive(false);
        }
        else
        {
            Checkpoints[Checkpoints.Length - 1].SetActive(false);
        }

        if (!HasNextCheckPoint())
        {
            return;
        }

        Checkpoints[CurrentCheckPointIndex].SetActive(true);
    }

    public bool HasNextCheckPoint()
    {
        return CurrentCheckPointIndex < Checkpoints.Length;
    }
}
