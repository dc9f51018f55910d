/// <summary>
/// Holds only an empty nested Control class.
/// </summary>
public static class DebugGUI {
    public class Control {
    }
}
