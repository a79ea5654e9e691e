/*
 * Shows a spawned copy of a store item at this trigger and adds star effects around it. A new item
 * replaces the previous copy unless itemConsumed is set.
 */
using UnityEngine;
using System.Collections;

public class GS_ItemDisplay : MonoBehaviour
{
    public bool itemConsumed;
    GameObject itemOnDisplay;
    public int itemID;

    public void UpdateItemOnDisplay(int id, GameObject itemToDisplay)
    {
        // Once consumed, the display keeps its current item.
        if (itemConsumed)
            return;

        if (itemOnDisplay)
            Destroy(itemOnDisplay);

        itemID = id;
        itemOnDisplay = Instantiate(itemToDisplay);
        // Parenting here snaps the copy to this object's position and rotation; re-parenting to
        // the parent keeps that world placement while detaching it, and the scale is then set
        // relative to the parent.
        itemOnDisplay.transform.SetParent(transform);
        itemOnDisplay.transform.localPosition = Vector3.zero;
        itemOnDisplay.transform.localRotation = Quaternion.identity;

        itemOnDisplay.transform.SetParent(transform.parent);
        itemOnDisplay.transform.localScale = 2 * Vector3.one;

        Vector3 pos = itemOnDisplay.transform.position;
        // Final height is a fixed world y of 2.5, the same height HUD_GS uses for its throw start.
        pos.y = 2.5f;
        itemOnDisplay.transform.position = pos;
    }

    GameObject starObj;
    /// <summary>
    /// Replaces any previous star effect, so at most one from this method exists.
    /// </summary>
    public void PlayStarEffect()
    {
        if (starObj)
            Destroy(starObj);

        starObj = Instantiate(Resources.Load("Prefabs/StarEffect", typeof(GameObject))) as GameObject;
        starObj.transform.SetParent(transform);
        starObj.transform.localPosition = new Vector3(0, 0.5f, 0);
    }
    /// <summary>
    /// Loops until itemConsumed: a star shows for 2 to 3 seconds, then there is a one-second gap.
    /// The local starObj is separate from the field.
    /// </summary>
    IEnumerator StarsEffectRoutine()
    {
        while(!itemConsumed)
        {
            GameObject starObj = Instantiate(Resources.Load("Prefabs/StarEffect", typeof(GameObject))) as GameObject;
            starObj.transform.SetParent(transform);
            starObj.transform.localPosition = new Vector3(0, 0.5f, 0);
            yield return new WaitForSeconds(Random.Range(2f, 3));
            Destroy(starObj);
            yield return new WaitForSeconds(1);
        }

    }
}
