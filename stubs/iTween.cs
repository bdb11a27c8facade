// Stand-in for the iTween engine plug-in: ScaleTo and RotateTo tween an object's local scale or
// local rotation to the "scale" or "rotation" value over "time" seconds, with linear or
// ease-in-out-sine easing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutSine
    }

    private bool m_scale;
    private Vector3 m_from;
    private Vector3 m_to;
    private float m_duration;
    private float m_elapsed;
    private EaseType m_easeType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped here; iTween instead logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true, "scale");
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, "rotation");
    }

    private static void Launch(GameObject target, Hashtable args, bool scale, string key)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_scale = scale;
        tween.m_from = scale ? target.transform.localScale : target.transform.localEulerAngles;
        tween.m_to = (Vector3)args[key];
        tween.m_duration = Convert.ToSingle(args["time"]);
        // A missing easetype gives linear here, while iTween defaults to easeOutExpo.
        tween.m_easeType = args["easetype"] is EaseType easeType ? easeType : EaseType.linear;
    }

    private void Update()
    {
        m_elapsed += Time.deltaTime;
        float t = m_duration <= 0 ? 1f : Mathf.Clamp01(m_elapsed / m_duration);
        float eased = m_easeType == EaseType.easeInOutSine ? (float)(1 - Math.Cos(Math.PI * t)) / 2f : t;
        Vector3 value = Vector3.Lerp(m_from, m_to, eased);
        if (m_scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.localEulerAngles = value;
        }
        if (t >= 1f)
        {
            Destroy(this);
        }
    }
}
