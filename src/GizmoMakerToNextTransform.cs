/*
 * Draws a yellow sphere here and a magenta line to the sibling at child index n+1, where n is the
 * number in parentheses in the name, or 0 if there is none.
 */
using UnityEngine;

public class GizmoMakerToNextTransform : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 1);

        Gizmos.color = Color.magenta;
        string[] nameParts = gameObject.name.Split(new string[] { "(", ")" }, System.StringSplitOptions.None);
        int nameIndex = nameParts.Length > 1 ? int.Parse(nameParts[1]) : 0;
        if (transform.parent.childCount > nameIndex+1)
            Gizmos.DrawLine(transform.position, transform.parent.GetChild(nameIndex+1).position);
    }
}
