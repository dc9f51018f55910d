/// <summary>
/// Which background music track plays.
/// </summary>
public enum BGMType {
    Main,
    Field,
    Fever
}
