using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A screen's state: its screen is a copy of the prefab that lives while the state is current.
/// </summary>
public class ScreenState : MonoBehaviour, IState {
    public GameObject screenPrefab;

    public event EventHandler beforeScreenDestroy;

    GameObject _screen;

    public GameObject screen {
        get { return _screen; }
    }

    public void OnEnter(Hashtable parameters) {
        _screen = (GameObject)Instantiate(screenPrefab);
        _screen.transform.parent = transform;
    }

    public void OnExit() {
        if (beforeScreenDestroy != null) {
            beforeScreenDestroy(this, EventArgs.Empty);
        }
        Destroy(_screen);
    }
}
