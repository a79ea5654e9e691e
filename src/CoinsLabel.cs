using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class CoinsLabel : MonoBehaviour {

	// Use this for initialization
	UILabel label;
	void Start () {
		label = GetComponent<UILabel> ();
	}
	
	// Update is called once per frame
	void Update () {
		// This refreshes every frame, so coin changes show at once. For example, 1234567 shows as
		// 1,234,567, and zero shows as an empty label.
		label.text = string.Format ("{0:###,###}", UserPrefs.totalCoins);
	}
}
