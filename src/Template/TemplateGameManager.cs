/*
 * Declares two enumerations with no members, next to the inherited GdprMode.
 */
namespace Template
{
	public class TemplateGameManager : BaseTemplateGameManager
	{
		public enum ContinueLayout
		{
		}

		public enum ContinueButton
		{
		}
	}
}
