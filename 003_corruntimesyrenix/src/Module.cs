/// <summary>
/// Returns its integer argument unchanged through a single static method.
/// </summary>
internal sealed class Module
{
  public static int Identity(int value)
  {
    return value;
  }
}
