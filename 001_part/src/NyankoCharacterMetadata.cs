public class NyankoCharacterMetadata : CharacterMetadata {
    /// <summary>
    /// A character is reached once the level is at its evolutionLevel.
    /// </summary>
    public override bool CanEvolve(EvolutionRequirements requirements) {
        return requirements.level >= evolutionLevel;
    }
}
