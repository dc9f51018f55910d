using System.Collections.Generic;

/// <summary>
/// Locked while any owner holds it.
/// </summary>
public class Locker {
    readonly HashSet<object> _owners = new HashSet<object>();

    public bool isLocked {
        get { return _owners.Count > 0; }
    }

    public void Lock(object owner) {
        _owners.Add(owner);
    }

    public void Unlock(object owner) {
        _owners.Remove(owner);
    }
}
