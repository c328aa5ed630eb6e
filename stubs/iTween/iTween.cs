// Stand-in for the iTween animation package: MoveTo with a sine ease-in-out, as a component that
// removes itself when the move is done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutSine
    }

    Vector3 start;
    Vector3 end;
    bool isLocal;
    float time = 1;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves toward the given x, y, z (each optional) over `time` seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.start = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.end = new Vector3(Value(args, "x", tween.start.x), Value(args, "y", tween.start.y), Value(args, "z", tween.start.z));
        tween.time = Value(args, "time", 1);
    }

    static float Value(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        float eased = (1 - (float)Math.Cos(Math.PI * t)) / 2;
        Vector3 position = start + (end - start) * eased;
        if (isLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
        if (t >= 1)
        {
            Destroy(this);
        }
    }
}
