/// <summary>
/// Holds two shared integer constants as static read-only fields.
/// </summary>
public class GlobalData {
  public static readonly int DefaultArm = 26;
  public static readonly int BossId = 12;
}
