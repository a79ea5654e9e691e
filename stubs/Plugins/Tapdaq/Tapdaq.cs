// Stand-in for the Tapdaq ad plugin: ads load when asked and show nothing; showing uses up the loaded ad, and a shown rewarded video reports its reward.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum AdTypes { Interstitial, Video, Rewarded, CPOverAll, CPCategory }

public enum AdSizes { Small, Large }

public struct ContentStruct
{
    public readonly AdTypes type;
    public readonly AdSizes size;

    public ContentStruct(AdTypes type, AdSizes size)
    {
        this.type = type;
        this.size = size;
    }
}

namespace Tapdaq
{
    public class TDVideoReward
    {
    }
}

public class TapdaqManager : MonoBehaviour
{
    static TapdaqManager instance;
    readonly HashSet<AdTypes> loaded = new HashSet<AdTypes>();
    Action<AdTypes, AdSizes> onAdAvailable;

    public static TapdaqManager Instance
    {
        get
        {
            if (!instance) instance = FindObjectOfType<TapdaqManager>();
            if (!instance)
            {
                GameObject go = new GameObject("TapdaqManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TapdaqManager>();
            }
            return instance;
        }
    }

    public bool IsInterstitialAdLoaded { get { return loaded.Contains(AdTypes.Interstitial); } }
    public bool IsVideoAdLoaded { get { return loaded.Contains(AdTypes.Video); } }
    public bool IsRewardedAdReady() { return loaded.Contains(AdTypes.Rewarded); }

    public void InitTapdaq(Action<AdTypes, AdSizes> onAdAvailable, Action onReady)
    {
        this.onAdAvailable = onAdAvailable;
        onReady();
    }

    public void LoadAd(AdTypes type)
    {
        loaded.Add(type);
    }

    public void LoadCrossPromotion(AdTypes type, AdSizes size)
    {
        loaded.Add(type);
        onAdAvailable?.Invoke(type, size);
    }

    public void ShowInterstitial()
    {
        loaded.Remove(AdTypes.Interstitial);
    }

    public void ShowVideo()
    {
        loaded.Remove(AdTypes.Video);
    }

    public void ShowRewardedVideo(Action<Tapdaq.TDVideoReward> onReward)
    {
        if (loaded.Remove(AdTypes.Rewarded)) onReward(new Tapdaq.TDVideoReward());
    }
}

// The cross-promotion flags are set by the game; nothing is shown or hidden.
public class TapdaqListener : MonoBehaviour
{
    public bool OverCploadedSmall;
    public bool OverCploadedLarge;
    public bool CategoryCploaded;

    public void ShowCrosspromotionAd(Image image, AdTypes type, AdSizes size)
    {
    }

    public void HideOverAllCP()
    {
    }
}
