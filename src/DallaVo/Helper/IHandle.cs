namespace DallaVo.Helper
{
	/// <summary>
	/// Something running that can be cancelled.
	/// </summary>
	public interface IHandle
	{
		void Cancel();
	}
}
