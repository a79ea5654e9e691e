/*
 * Shows one hint panel and its toggle button. The text stays up for ten seconds unless the button
 * hides it first, and it is kept so the button can show it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GTTInfoHandler : MonoBehaviour
{
    public Button infoButton;

    public GameObject textWrapper;
    public Text textForInfo;

    bool infoShowing;
    string infoText;

    float disableInfoTime;

    public void ActivateInfo(string newInfo)
    {
        infoText = newInfo;
        infoButton.gameObject.SetActive(true);
        EnableInfo();
    }

    public void DeactivateInfo()
    {
        DisableInfo();
        infoButton.gameObject.SetActive(false);
    }

    void EnableInfo()
    {
        infoShowing = true;
        textWrapper.SetActive(true);
        textForInfo.text = infoText;

        // Every show, including toggling back on, restarts the ten-second timer.
        disableInfoTime = Time.time + 10f;
    }

    void DisableInfo()
    {
        infoShowing = false;
        textWrapper.SetActive(false);
    }

    public void OnPressInfoToggle()
    {
        if (infoShowing)
            DisableInfo();
        else
            EnableInfo();
    }

    void Update()
    {
        if (infoShowing)
        {
            if (disableInfoTime < Time.time)
            {
                DisableInfo();
            }
        }
    }
}
