using UnityEngine;

public class LevelManager : MonoBehaviour {
    /// <summary>
    /// Adds to the experience and levels up while it covers the next level's; evolutionRequired is whether the level rose.
    /// </summary>
    public void AddExp(int exp, out bool evolutionRequired) {
        var data = DataFinder.Cached<ILevelData>();
        var settings = AppSettingsManager.cachedSettings.levelSettings;
        int levelBefore = data.level;
        data.exp += exp;
        while (data.level < settings.maxLevel && data.exp >= settings.GetExpForLevel(data.level + 1)) {
            data.exp -= settings.GetExpForLevel(data.level + 1);
            data.level++;
        }
        evolutionRequired = data.level > levelBefore;
    }
}
