// Stand-in for the NGUI plugin: labels and sprites hold their text and sprite name; nothing is drawn, played or tweened.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIPanel : MonoBehaviour
{
}

public class UIPlaySound : MonoBehaviour
{
    public void Play()
    {
    }
}

public class TweenPosition : MonoBehaviour
{
    public void ResetToBeginning()
    {
    }
}

public class TweenRotation : MonoBehaviour
{
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
