using UnityEngine;

/// <summary>
/// Tells a double click from a single one.
/// </summary>
public class ClickManager : MonoBehaviour
{
    public static ClickManager instance;
    public float doubleClickTime = 0.3f;

    float lastClickTime = -1f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// True when this click comes within doubleClickTime of the previous one.
    /// </summary>
    public bool DoubleClick()
    {
        bool isDouble = Time.time - lastClickTime < doubleClickTime;
        lastClickTime = Time.time;
        return isDouble;
    }
}
