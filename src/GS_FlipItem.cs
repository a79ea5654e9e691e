/*
 * Animates an item to a target local position. It resets rotation and doubles scale, then over
 * about one second moves x and z linearly and y along t squared, so vertical motion starts slow
 * and speeds up. It then plays a pickup sound and snaps to the exact target.
 */
using System.Collections;
using UnityEngine;

public class GS_FlipItem : MonoBehaviour
{
    public void StartFlip(Vector3 finalPlacementPos)
    {
        StartCoroutine(Flip(finalPlacementPos));
    }

    IEnumerator Flip(Vector3 finalPlacementPos)
    {
        transform.localRotation = Quaternion.identity;
        transform.localScale = 2 * Vector3.one;
        Vector3 localPos = transform.localPosition;
        float t = 0;
        float localX = localPos.x, localY = localPos.y, localZ = localPos.z;
        float finalX = finalPlacementPos.x, finalY = finalPlacementPos.y, finalZ = finalPlacementPos.z;
        float diffX = finalX - localX, diffY = finalY - localY, diffZ = finalZ - localZ;

        while (t < 1)
        {
            localPos.x = localX + diffX * t;
            localPos.y = localY + diffY * t * t;
            localPos.z = localZ + diffZ * t;
            transform.localPosition = localPos;
            t += Time.deltaTime * 1;
            yield return null;
        }
        SoundManager.Instance.Play1ShotPickAThing();
        transform.localPosition = finalPlacementPos;
    }
}
