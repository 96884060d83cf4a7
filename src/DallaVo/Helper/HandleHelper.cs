/*
 * Cancels IHandle values that may be null; the ref variant also resets the caller's variable to
 * its default.
 */
namespace DallaVo.Helper
{
	public static class HandleHelper
	{
		public static void Cancel<THandle>( THandle handle )
			where THandle : IHandle
		{
			if( handle != null )
				handle.Cancel();
		}
		
		public static void CancelAndMakeDefault<THandle>( ref THandle handle )
			where THandle : IHandle
		{
			if( handle != null )
			{
				handle.Cancel();
				handle = default(THandle);
			}
		}
	}
}
