/*
 * Declares two enumerations with no members, next to the inherited GdprMode.
 */
namespace Template
{
	public class IdleTemplateGameManager : BaseTemplateGameManager
	{
		public enum MenuLayout
		{
		}

		public enum MenuState
		{
		}
	}
}
