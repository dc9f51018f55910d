/*
 * Tracks which character is current through the saved character data and switches to another one.
 * ChangeCharacter unlocks the character, makes it current and saves. When the Home screen is
 * showing, it also refreshes the on-screen character's metadata and idle animation.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
    public static readonly ComponentFinderWithTag<CharacterManager> finder =
        new ComponentFinderWithTag<CharacterManager>("CharacterManager");

    public bool isLastCharacterUnlocked {
        get {
            return _lastCharacterUnlocked;
        }
    }
    bool _lastCharacterUnlocked;

    public CharacterMetadata current {
        get {
            // Throws KeyNotFoundException if the saved id is not among the loaded characters.
            return AppSettingsManager.cachedSettings.characters[characterData.current];
        }
    }

    ICharacterData characterData {
        get {
            return DataFinder.Cached<ICharacterData>();
        }
    }

    public void ChangeCharacter(string characterId) {
        var characterData = DataFinder.Cached<ICharacterData>();
        characterData.UnlockCharacter(characterId);
        characterData.current = characterId;
        SaveManager.finder.cached.Save();
        var screenManager = ScreenManager.finder.cached;
        // Away from Home, the on-screen character is left unchanged.
        if (screenManager.stateManager.currentStateName == "Home") {
            var character = Character.finder.cached;
            character.animator.character = finder.cached.current;
            character.animator.PlayAnimation("Idle");
        }
    }
}
