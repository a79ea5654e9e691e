/*
 * Draws a tinted solid box in the Scene view at this object's position, sized per axis by the
 * inspector fields.
 */
using UnityEngine;

public class BoxGizmo : MonoBehaviour {

    [Range(0,2)]
    [Header("Color")]
    public float r =1;
    [Range(0, 2)]
    public float g = 1;
    [Range(0, 2)]
    public float b =1;
    [Range(0, 1)]
    public float alpha = 1;
    [Header("Gizmo Property")]
    public float x_Size = 1;
    public float y_Size = 1;
    public float z_Size = 1;

	void OnDrawGizmos () {
        Gizmos.color = new Color(r, g, b, alpha);
        // The cube is axis-aligned and uses only the size fields, so it ignores the object's
        // rotation and scale.
        Gizmos.DrawCube(transform.position,new Vector3(x_Size,y_Size,z_Size));
    }
}
