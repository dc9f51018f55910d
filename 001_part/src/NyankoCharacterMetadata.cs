public class NyankoCharacterMetadata : CharacterMetadata {
    /// <summary>
    /// A character is reached once the level is at its evolutionLevel.
    /// </summary>
    public override bool CanEvolve(EvolutionRequirements requirements) {
        return requirements.level >= evolutionLevel;
    }

    public override bool IsLoopAnimation(string type) {
        return type == "Idle" || type == "Walk" || type == "Swing";
    }

    public override bool isDoubleAnimation(string type) {
        return type == "Swing";
    }
}
