// Stand-in for NGUI: the UI members the scripts call, with no drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Texture texture;
    public Material spriteMaterial;
    public string[] spriteNames = new string[0];
}

public class UISprite : MonoBehaviour
{
    public UIAtlas atlas;
    public string spriteName;
    public Color color = Color.white;
    public int depth;
    public float fillAmount = 1f;

    public void MakePixelPerfect()
    {
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIRoot : MonoBehaviour
{
    public static readonly List<UIRoot> list = new List<UIRoot>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

/// <summary>
/// No tables are shipped, so every key reads as itself.
/// </summary>
public static class Localization
{
    public static string language;

    public static string Get(string key)
    {
        return key;
    }
}

public class UILocalize : MonoBehaviour
{
    public string key
    {
        set { GetComponent<UILabel>().text = Localization.Get(value); }
    }
}

/// <summary>
/// Tweens the colour of the UISprite beside it from `from` to `to` while enabled.
/// </summary>
public class TweenColor : MonoBehaviour
{
    public Color from = Color.white;
    public Color to = new Color(1f, 1f, 1f, 0f);
    public float duration = 1f;

    float _time;

    public void ResetToBeginning()
    {
        _time = 0f;
        Apply();
    }

    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        _time += Time.deltaTime;
        Apply();
        if (_time >= duration)
        {
            enabled = false;
        }
    }

    void Apply()
    {
        GetComponent<UISprite>().color = Color.Lerp(from, to, _time / duration);
    }
}

public class UISpriteAnimation : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// Where the last tap landed; the host sets it.
    /// </summary>
    public static Vector3 lastWorldPosition;
}
