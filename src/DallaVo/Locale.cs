using System.Globalization;

namespace DallaVo
{
	public static class Locale
	{
		/// <summary>
		/// The user's language as a lower-case two-letter code, from the current UI culture.
		/// </summary>
		public static string Language => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();
	}
}
