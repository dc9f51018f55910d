/*
 * Writes the saved level and experience into two labels, picked by the level and exp flags; Start
 * sets both.
 */
using UnityEngine;

public class HomeView : MonoBehaviour {
    public UILabel levelLabel;
    public UILabel expLabel;

    public void RefreshDisplayLevel(bool level, bool exp, bool animate, bool levelUp) {
        var data = DataFinder.Cached<ILevelData>();
        if (level) {
            levelLabel.text = "Lv. " + data.level;
        }
        if (exp) {
            // Progress toward the next level, e.g. 30/100 when exp is 30 and GetExpForLevel(level
            // + 1) gives 100.
            expLabel.text = string.Format("{0}/{1}", data.exp, AppSettingsManager.cachedSettings.levelSettings.GetExpForLevel(data.level + 1));
        }
    }

    void Start() {
        RefreshDisplayLevel(true, true, false, false);
    }
}
