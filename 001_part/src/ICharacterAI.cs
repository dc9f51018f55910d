/// <summary>
/// A character AI exposes the StateManager that switches the character's states.
/// </summary>
public interface ICharacterAI {
    StateManager stateManager { get; }
}
