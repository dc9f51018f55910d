using System;
using UnityEngine;

/// <summary>
/// From startPoint to endPoint in bounces + 1 arcs, the first height high, each next one damping times as high.
/// </summary>
public class BounceCurve {
    readonly float _height;
    readonly int _bounces;
    readonly float _damping;

    public BounceCurve(Vector3 startPoint, Vector3 endPoint, float height, int bounces, float damping) {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        _height = height;
        _bounces = bounces;
        _damping = damping;
    }

    public Vector3 startPoint { get; private set; }
    public Vector3 endPoint { get; private set; }

    public Vector3 Evaluate(float t) {
        float arcs = Mathf.Clamp01(t) * (_bounces + 1);
        int arc = Mathf.Min(Mathf.FloorToInt(arcs), _bounces);
        float local = arcs - arc;
        float height = _height * (float)Math.Pow(_damping, arc) * 4f * local * (1f - local);
        return Vector3.Lerp(startPoint, endPoint, t) + new Vector3(0f, height);
    }
}
