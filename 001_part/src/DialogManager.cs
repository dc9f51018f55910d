using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A dialog is a GameObject named after its type, holding a Dialog and that type.
/// </summary>
public class DialogManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<DialogManager> finder =
        new ComponentFinderWithTag<DialogManager>("DialogManager");

    readonly List<Dialog> _open = new List<Dialog>();
    readonly Queue<Action> _queue = new Queue<Action>();

    /// <summary>
    /// The dialog opened last of those still open, or null.
    /// </summary>
    public Dialog current {
        get {
            _open.RemoveAll(d => !d);
            return _open.LastOrDefault();
        }
    }

    public T ShowDialog<T>() where T : Component {
        return Open<T>(new GameObject(typeof(T).Name));
    }

    /// <summary>
    /// Opens a copy of the prefab, or a new dialog where it is null, once no dialog is open; setup runs on it then.
    /// </summary>
    public void QueueDialog<T>(T prefab, Action<T> setup) where T : Component {
        _queue.Enqueue(() => {
            var dialog = prefab ? Open<T>(((T)Instantiate(prefab)).gameObject) : ShowDialog<T>();
            setup(dialog);
        });
    }

    T Open<T>(GameObject go) where T : Component {
        go.name = typeof(T).Name;
        go.transform.parent = transform;
        var dialog = go.GetComponent<Dialog>() ? go.GetComponent<Dialog>() : go.AddComponent<Dialog>();
        dialog.closed += (sender, e) => _open.Remove(dialog);
        _open.Add(dialog);
        return go.GetComponent<T>() ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    void Update() {
        if (!current && _queue.Count > 0) {
            _queue.Dequeue()();
        }
    }
}
