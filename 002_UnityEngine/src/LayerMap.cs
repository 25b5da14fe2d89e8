/// <summary>
/// Named integer constants for physics layer indices, so code can refer to layers by name instead
/// of bare numbers.
/// </summary>
public class LayerMap
{
  public const int Monster = 13;
  public const int MonsterHurt = 23;
  public const int MonsterDie = 16;
  public const int player1 = 24;
  public const int player2 = 25;
  public const int PenetrateGround = 10;
  public const int PenetrateAirGround = 19;
  public const int Ground = 12;
  public const int ShotIgnore = 15;
  public const int Clip = 14;
  public const int Wall = 17;
  public const int Laser = 18;
  public const int SenseArea = 22;
  public const int SceneItem = 28;
}
