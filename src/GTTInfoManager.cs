/*
 * Routes a hint to one of four GTTInfoHandler panels (left, right, top or bottom), first hiding
 * all four so only one shows at a time; unlisted states fall back to the left panel. FadeInFadeOut
 * and GTTSceneManager toggle this object's Canvas during fades and scene loads.
 */
using UnityEngine;

public class GTTInfoManager : MonoBehaviour
{
    public static GTTInfoManager instance;

    InfoState infoState = InfoState.Left;

    bool infoEnabled;
    public GTTInfoHandler leftInfo;
    public GTTInfoHandler rightInfo;
    public GTTInfoHandler topInfo;
    public GTTInfoHandler bottomInfo;

    public void ActivateInfo(InfoState newInfoState, string infoText)
    {
        DeactivateInfo();

        infoEnabled = true;

        switch (newInfoState)
        {
            case InfoState.Bottom:
                bottomInfo.ActivateInfo(infoText);
                break;
            case InfoState.Top:
                topInfo.ActivateInfo(infoText);
                break;
            case InfoState.Left:
                leftInfo.ActivateInfo(infoText);
                break;
            case InfoState.Right:
                rightInfo.ActivateInfo(infoText);
                break;
            default:
                leftInfo.ActivateInfo(infoText);
                break;
        }
    }

    public void DeactivateInfo()
    {
        infoEnabled = false;
        leftInfo.DeactivateInfo();
        rightInfo.DeactivateInfo();
        topInfo.DeactivateInfo();
        bottomInfo.DeactivateInfo();
    }

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }
}
