using UnityEngine;

namespace Unity
{
	/// <summary>
	/// Common base of the project's MonoBehaviours.
	/// </summary>
	public class UnityBehaviour : MonoBehaviour
	{
	}
}
