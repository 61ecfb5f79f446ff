// Stand-in for the NGUI widgets and helpers that the game's scripts call: they keep their state, nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1f;
    public int fontSize = 16;
}

public class UISprite : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }
}
