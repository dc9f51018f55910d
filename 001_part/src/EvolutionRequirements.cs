/// <summary>
/// Carries a level, fixed at construction, into CanEvolve checks.
/// </summary>
public class EvolutionRequirements {
  private int _level;
  
  public EvolutionRequirements(int level) {
    _level = level;
  }

  public int level {
    get { return _level; }
  }
}
