// Stand-in for the RCK car kit: VehicleControl holds the driving inputs and settings the scripts set; nothing is simulated.
using System;
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    public bool activeControl;
    public float accelFwd;
    public float accelBack;
    public float steerAmount;
    public bool brake;
    public CarSetting carSetting = new CarSetting();
    public CarSounds carSounds = new CarSounds();

    [Serializable]
    public class CarSetting
    {
        public Transform[] cameraSwitchView;
    }

    [Serializable]
    public class CarSounds
    {
        public AudioSource IdleEngine;
    }
}
