using System;
using UnityEngine;

/// <summary>
/// Finds the component on the active GameObject with the tag and keeps it while it is alive.
/// </summary>
public class ComponentFinderWithTag<T> where T : Component {
    readonly string _tag;
    T _cached;

    public ComponentFinderWithTag(string tag) {
        _tag = tag;
    }

    public T cached {
        get {
            var component = Cached(true);
            if (!component) {
                throw new InvalidOperationException(string.Format("No {0} found with tag `{1}'!", typeof(T).Name, _tag));
            }
            return component;
        }
    }

    public T Cached(bool silent = false) {
        if (!_cached) {
            var go = GameObject.FindGameObjectWithTag(_tag);
            _cached = go ? go.GetComponent<T>() : null;
            if (!_cached && !silent) {
                Debug.LogError(string.Format("No {0} found with tag `{1}'!", typeof(T).Name, _tag));
            }
        }
        return _cached;
    }
}
