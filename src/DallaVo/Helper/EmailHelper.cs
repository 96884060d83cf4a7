using System.Text.RegularExpressions;

namespace DallaVo.Helper
{
	public static class EmailHelper
	{
		private static readonly Regex addressPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

		/// <summary>
		/// Trims surrounding white space from the address, writing it back, and tells whether it is a plain
		/// name@domain.tld address.
		/// </summary>
		public static bool ValidateAddress(ref string address)
		{
			address = address?.Trim();
			return address != null && addressPattern.IsMatch(address);
		}
	}
}
