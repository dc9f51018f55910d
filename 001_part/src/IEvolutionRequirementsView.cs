/// <summary>
/// Displays a character's evolution requirements, given its metadata.
/// </summary>
public interface IEvolutionRequirementsView {
    void Show(CharacterMetadata character);
}
