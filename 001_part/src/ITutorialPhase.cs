/// <summary>
/// A tutorial phase, exposing only its integer order.
/// </summary>
public interface ITutorialPhase {
    int order { get; }
}
