// Stand-in for iTween: MoveTo and ValueTo with linear easing, calling back by SendMessage.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    Hashtable _args;
    bool _move;
    Vector3 _from;
    Vector3 _to;
    float _elapsed;

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.OfType<iTween>().ToArray())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween._args = args;
        tween._move = true;
        tween._from = target.transform.position;
        tween._to = (Vector3)args["position"];
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween._args = args;
        tween._from = new Vector3(Convert.ToSingle(args["from"]), 0f);
        tween._to = new Vector3(Convert.ToSingle(args["to"]), 0f);
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(_elapsed / Convert.ToSingle(_args["time"]));
        var value = Vector3.Lerp(_from, _to, t);
        if (_move)
        {
            transform.position = value;
        }
        if (_args.ContainsKey("onupdate"))
        {
            SendMessage((string)_args["onupdate"], _args.ContainsKey("onupdateparams") ? _args["onupdateparams"] : _move ? (object)value : value.x);
        }
        if (t >= 1f)
        {
            enabled = false;
            Destroy(this);
            if (_args.ContainsKey("oncomplete"))
            {
                SendMessage((string)_args["oncomplete"]);
            }
        }
    }
}
