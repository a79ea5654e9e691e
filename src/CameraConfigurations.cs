/*
 * Serializable set of camera settings for one mode: distance, side offset, height and optional X/Y
 * rotation constraints.
 */
using UnityEngine;

[System.Serializable]
public class CameraConfigurations {
    public CameraMode mode;
    public float Distance;
    public float RightOffset;
    public float Height;
    public bool ApplyRotationConstraints;
    public Vector2 XRotationConstraint;
    public Vector2 YRotationConstraint;
}
