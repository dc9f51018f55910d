using System.Linq;
using UnityEngine;

/// <summary>
/// The phases are the states of the StateManager beside it, each with its ITutorialPhase order.
/// </summary>
public class TutorialManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<TutorialManager> finder =
        new ComponentFinderWithTag<TutorialManager>("TutorialManager");

    /// <summary>
    /// Saves order as the progress and enters the phase of the lowest order at or above it; past the last phase the
    /// progress becomes 100 and the tutorial ends.
    /// </summary>
    public void GoToPhase(int order) {
        var stateManager = GetComponent<StateManager>();
        var phase = stateManager.transform.Cast<Transform>()
            .Select(t => t.GetComponent(typeof(ITutorialPhase)) as ITutorialPhase)
            .Where(p => p != null && p.order >= order)
            .OrderBy(p => p.order)
            .FirstOrDefault();
        DataFinder.Cached<ITutorialData>().progress = phase == null ? 100 : order;
        SaveManager.finder.cached.Save();
        stateManager.ChangeState(phase == null ? "None" : ((Component)phase).name);
    }

    void Start() {
        int progress = DataFinder.Cached<ITutorialData>().progress;
        if (progress < 100) {
            GoToPhase(progress);
        }
    }
}
