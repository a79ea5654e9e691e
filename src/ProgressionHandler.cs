/*
 * Reports device memory and graphics threading to GameAnalytics, then turns on one traffic density
 * level chosen by system memory.
 */
using UnityEngine;

public class ProgressionHandler : MonoBehaviour {

	public GameObject lowTraffic;
	public GameObject mediumTraffic;
	public GameObject highTraffic;

	void Start(){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("SystemInfo:systemMemorySize", SystemInfo.systemMemorySize);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("SystemInfo:graphicsMemorySize", SystemInfo.graphicsMemorySize);
		// The flag is sent as 1 or 0.
		if (SystemInfo.graphicsMultiThreaded) {
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("SystemInfo:graphicsMultiThreaded", 1);
		} else {
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("SystemInfo:graphicsMultiThreaded", 0);
		}
		// systemMemorySize is in megabytes, so 1024 picks low traffic, 2048 picks medium and 3072
		// picks high.
		if (SystemInfo.systemMemorySize <= 1100) {
			lowTraffic.SetActive(true);
		}  else if (SystemInfo.systemMemorySize <= 2100) {
			mediumTraffic.SetActive(true);
		} else {
			highTraffic.SetActive(true);
		}
	}
}
