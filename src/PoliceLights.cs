using UnityEngine;

// Light bar of a police car: red and blue take turns while the component is enabled.
public class PoliceLights : MonoBehaviour
{
    public GameObject redLight;
    public GameObject blueLight;
    public float blinkTime = 0.3f;
    float timer;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= blinkTime)
        {
            timer = 0;
            redLight.SetActive(!redLight.activeSelf);
            blueLight.SetActive(!redLight.activeSelf);
        }
    }

    void OnDisable()
    {
        redLight.SetActive(false);
        blueLight.SetActive(false);
    }
}
