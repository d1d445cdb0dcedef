// The four directions, in the order of BillboardCharacterMotor's move table.
public static class Compass
{
  public const int NORTH = 0;
  public const int EAST = 1;
  public const int SOUTH = 2;
  public const int WEST = 3;
}
