using UnityEngine;

namespace Template
{
	/// <summary>
	/// Holds the enumerations that the Template's nodes select by.
	/// </summary>
	public class BaseTemplateGameManager : MonoBehaviour
	{
		public enum GdprMode
		{
		}
	}
}
