/*
 * Central component for the on-screen character, reached by tag and holding its animation,
 * movement and flip helpers. In Awake it adds the AI component named by the app settings and keeps
 * it through the ICharacterAI interface.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    public static readonly ComponentFinderWithTag<Character> finder =
        new ComponentFinderWithTag<Character>("Character");

    public LevelManager levelManager;
    public CharacterAnimator animator;
    public CharacterWalk walk;
    public CharacterFlip flip;
    public Squasher squasher;

    public ICharacterAI ai {
        get {
            return _ai;
        }
    }
    ICharacterAI _ai;

    void Awake() {
        AddAI();
    }

    void AddAI() {
        var aiComponent = gameObject.AddComponent(AppSettingsManager.cachedSettings.characterAIClassName);
        // ai is null if the added component does not implement ICharacterAI.
        _ai = aiComponent.GetComponent(typeof(ICharacterAI)) as ICharacterAI;
    }
}
