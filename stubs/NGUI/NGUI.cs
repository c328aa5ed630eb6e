// Stand-in for the NGUI user-interface package: labels, sprites, sliders, buttons, the rotation
// tween and localization, with only the members that the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;
    public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public Color defaultColor = Color.white;
}

/// <summary>While enabled, turns its object from `from` to `to` over `duration` seconds, then stops.</summary>
public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    float elapsed;

    void OnEnable()
    {
        elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        transform.localEulerAngles = Vector3.Lerp(from, to, t);
        if (t >= 1)
        {
            enabled = false;
        }
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;
}

public static class Localization
{
    public static string language = "English";

    /// <summary>
    /// Selects the language and relabels every UILocalize; the game's dictionaries are missing, so
    /// each key reads as itself.
    /// </summary>
    public static void LoadAndSelect(string selected)
    {
        language = selected;
        foreach (UILocalize localize in Engine.LiveComponents<UILocalize>())
        {
            UILabel label = localize.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = localize.key;
            }
        }
    }
}
