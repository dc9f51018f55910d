using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public interface IState {
    void OnEnter(Hashtable parameters);
    void OnExit();
}

public class StateChangedEventArgs : EventArgs {
    public StateChangedEventArgs(string from, string to) {
        this.from = from;
        this.to = to;
    }

    public string from { get; private set; }
    public string to { get; private set; }
}

/// <summary>
/// Each child GameObject is a state named by its name; only the current one is active.
/// </summary>
public class StateManager : MonoBehaviour {
    public string initialState;

    public event EventHandler<StateChangedEventArgs> stateChanged;

    string _currentStateName;

    public string currentStateName {
        get { return _currentStateName; }
    }

    public GameObject current {
        get { return _currentStateName == null ? null : State(_currentStateName); }
    }

    public void ChangeState(string name, Hashtable parameters = null) {
        var next = State(name);
        var from = _currentStateName;
        var old = current;
        if (old != null) {
            foreach (var state in States(old)) {
                state.OnExit();
            }
            old.SetActive(false);
        }
        _currentStateName = name;
        next.SetActive(true);
        foreach (var state in States(next)) {
            state.OnEnter(parameters);
        }
        if (stateChanged != null) {
            stateChanged(this, new StateChangedEventArgs(from, name));
        }
    }

    GameObject State(string name) {
        var state = transform.Cast<Transform>().FirstOrDefault(t => t.name == name);
        if (state == null) {
            throw new ArgumentException(string.Format("{0} has no state `{1}'!", this.name, name));
        }
        return state.gameObject;
    }

    static IState[] States(GameObject state) {
        return state.GetComponentsInChildren<IState>().Where(s => ((Component)s).gameObject == state).ToArray();
    }

    void Awake() {
        foreach (Transform child in transform) {
            child.gameObject.SetActive(false);
        }
    }

    void Start() {
        if (_currentStateName == null && !string.IsNullOrEmpty(initialState)) {
            ChangeState(initialState);
        }
    }
}
