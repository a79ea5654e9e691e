/*
 * Purchase result popup: SetText shows the success or fail image and stores the package id, and
 * closing it credits that package's cash only on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPResultHandler : MonoBehaviour {
    public Text msg;
    public AudioClip clip;
	public GameObject failImg;
	public GameObject successImg;
    string pack;
    bool success;

    public void SetText(string package, string text, bool isSuccess = true)
    {
		failImg.SetActive (!isSuccess);
		successImg.SetActive (isSuccess);
        msg.text = text;
        pack = package;
        success = isSuccess;
    }

    public void OnClickCross()
    {
        // The cash is granted on dismissal, not in SetText.
        if (success)
        {
            SoundManager.Instance.PlaySoundClip(clip);
            GameManager.Instance.AddCash(pack);
        }
        Destroy(this.gameObject);
    }
}
