// Stand-in for the bike kit: BikeControl and BikeDriver hold the inputs, rider and driver parts the scripts set; nothing is simulated.
using System;
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public float accelBack;
    public float steerAmount;
    public bool brake;
    public BikeSetting bikeSetting = new BikeSetting();

    [Serializable]
    public class BikeSetting
    {
        public Transform bikerMan;
    }
}

public class BikeDriver : MonoBehaviour
{
    public Animator driverAnim;
    public Transform driverRoot;
}
