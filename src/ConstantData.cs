// The enemy ids that the enemy fields deploy by name: each is the RefEnemyId() of an enemy controller, the index into
// EnemyMother's enemy table.
public static class ConstantData
{
	/// <summary>
	/// The catalog stores enemy ids in 7 bits with 127 as its end marker, so every id here must
	/// stay below 127.
	/// </summary>
	public const int EneAnemone = 16;
	public const int EneBlastWire = 95;
	public const int EneCypherRay = 73;
	public const int EneFKBunny = 14;
	public const int EneFalcon = 22;
	public const int EneMarder = 55;
	public const int EneMimic = 66;
	public const int EneNaijaExcel = 99;
	public const int EnePigeon = 87;
	public const int EneRoundFairy = 29;
	public const int EneShipSailing = 3;
	public const int EneSoulflower = 35;
	public const int EneWireWorm = 48;
	public const int EneZircon = 43;
}
