/*
 * Stores a score for a human and shows it as a floating label above them, turned toward the
 * camera. Pedestrians show the bare number and everyone else shows it with a plus sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    public enum HumanType
    {
        Pedestrian,
        Gangster
    };
    public HumanType humanType;

    public float score;
    public GameObject ScoreUI;

    public float GetScore()
    {
        return score;
    }

    public void ShowScore()
    {
        // The label spawns 1.5 units above this object, and its first child must carry a UI Text.
        GameObject UIObject = Instantiate(ScoreUI, transform.position + Vector3.up * 1.5f, Quaternion.identity);
        UIObject.transform.LookAt(Camera.main.transform);
        if (this.CompareTag("Pedistrian"))
        {
            UIObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty + score.ToString();

        }
        else
        {

            UIObject.transform.GetChild(0).GetComponent<Text>().text = "+" + score.ToString();
        }
    }
}
