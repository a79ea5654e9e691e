// Stand-in for the EVP vehicle kit: the controller, camera and audio hold the values the scripts set; nothing is driven, followed or played.
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float steerInput;
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public SmoothFollowSettings smoothFollow = new SmoothFollowSettings();

        [Serializable]
        public class SmoothFollowSettings
        {
            public float distance;
            public float height;
            public float viewHeightRatio;
            public float rotationDamping;
        }
    }

    public class VehicleAudio : MonoBehaviour
    {
    }
}
