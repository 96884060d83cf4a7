namespace DallaVo.Hierarchy
{
	/// <summary>
	/// A place in the hierarchy that can be moved and given children.
	/// </summary>
	public interface IMutableLocator
	{
	}
}
