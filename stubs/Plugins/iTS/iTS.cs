// Stand-in for the iTS traffic system: TSTrafficAI holds the handlers the game hooks on (the host may call them); no traffic is simulated.
using System;
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
    public delegate void UpdateAI(float steering, float brake, float throttle, bool isUpSideDown);
    public delegate void CarSpeed(out float carSpeed);

    public UpdateAI OnUpdateAI;
    public CarSpeed UpdateCarSpeed;
    public Action<bool> OnTurnLeft;
    public Action<bool> OnTurnRight;
}

public class TSNavigation : MonoBehaviour
{
}
