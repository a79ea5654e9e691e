using UnityEngine;

public class GizmoMakerToNextTransform : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 1);

        Gizmos.color = Color.magenta;
        string[] properties = gameObject.name.Split(new string[] { "(", ")" }, System.StringSplitOptions.None);
        int nextNameIndex = properties.Length > 1 ? int.Parse(properties[1]) : 0;
        if (transform.parent.childCount > nextNameIndex+1)
            Gizmos.DrawLine(transform.position, transform.parent.GetChild(nextNameIndex+1).position);
    }
}
