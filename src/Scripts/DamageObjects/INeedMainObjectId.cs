/// <summary>
/// Lets a caller hand an implementing object one integer id through a setter.
/// </summary>
public interface INeedMainObjectId
{
	void SetMainObjectId(int theMainObjectId);
}
