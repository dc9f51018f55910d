/// <summary>
/// Stationary is the only defined value.
/// </summary>
public enum BallState {
    Stationary
}
