namespace DallaVo.Hierarchy
{
	/// <summary>
	/// Finds or adds components on one object.
	/// </summary>
	public interface IComponentLocator
	{
	}
}
