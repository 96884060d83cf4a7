using UnityEngine;

namespace Unity
{
	/// <summary>
	/// Common base of the project's ScriptableObjects.
	/// </summary>
	public class UnityScriptableObject : ScriptableObject
	{
	}
}
