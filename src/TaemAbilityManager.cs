/// <summary>
/// Singleton holder. Initialize does nothing, so calling it has no effect.
/// </summary>
public class TaemAbilityManager : Singleton<TaemAbilityManager>
{
  public void Initialize()
  {
  }
}
