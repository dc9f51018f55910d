using UnityEngine;

public class LevelUpHelper : MonoBehaviour {
    /// <summary>
    /// Shows the new level, then changes to the character that the settings give for it, if that is another one.
    /// </summary>
    public void ShowLevelUpDialogAndTryEvolve() {
        var settings = AppSettingsManager.cachedSettings;
        var dialog = DialogManager.finder.cached.ShowDialog<MessageDialog>();
        dialog.text = string.Format("{0} Lv. {1}", Localization.Get("LEVEL_UP_MESSAGE"), DataFinder.Cached<ILevelData>().level);
        var evolution = settings.GetEvolution(settings.GetEvolutionRequirements());
        if (evolution != null && evolution.id != DataFinder.Cached<ICharacterData>().current) {
            CharacterManager.finder.cached.ChangeCharacter(evolution.id);
        }
    }
}
