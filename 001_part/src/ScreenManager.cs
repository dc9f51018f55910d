using System.Linq;
using UnityEngine;

/// <summary>
/// The screens are the states of the StateManager beside it, each with a ScreenState.
/// </summary>
public class ScreenManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<ScreenManager> finder =
        new ComponentFinderWithTag<ScreenManager>("ScreenManager");

    string _lastView;

    public StateManager stateManager {
        get { return GetComponent<StateManager>(); }
    }

    public ScreenState GoTo(string name) {
        stateManager.ChangeState(name);
        return GetState(name);
    }

    public ScreenState GetState(string name) {
        return stateManager.transform.Cast<Transform>().First(t => t.name == name).GetComponent<ScreenState>();
    }

    public void GoToCage() {
        GoTo("Home");
    }

    public void GoToLastView() {
        GoTo(_lastView);
    }

    void Awake() {
        stateManager.stateChanged += (sender, e) => _lastView = e.from;
    }
}
