/// <summary>
/// Shield armament hooks: lock a shield out, check another armament id.
/// </summary>
public interface IShieldInterlock
{
	void LockoutShield();
	bool CheckOtherShield(int theArmamentId);
}
