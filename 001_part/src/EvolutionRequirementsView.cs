using UnityEngine;

/// <summary>
/// Shows the level at which a character is reached.
/// </summary>
public class EvolutionRequirementsView : MonoBehaviour, IEvolutionRequirementsView {
    public UILabel levelLabel;

    public void Show(CharacterMetadata character) {
        levelLabel.text = "Lv. " + character.evolutionLevel;
    }
}
