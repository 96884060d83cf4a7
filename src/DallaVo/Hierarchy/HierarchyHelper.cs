/*
 * Copies a prefab with Unity's Object.Instantiate, either as it is or at a given position and
 * rotation. It then hands the copy to the initialiser before returning it, so callers only receive
 * objects that have already been set up.
 */
using UnityEngine;

namespace DallaVo.Hierarchy
{
	public static class HierarchyHelper
	{
		/// <summary>
		/// Instantiates the prefab and passes the copy through the initialiser.
		/// </summary>
		public static GameObject Instantiate( IInitialiser initialiser, GameObject prefab )
		{
			var gameObject = Object.Instantiate( prefab );
			initialiser.Initialise( gameObject );
			return gameObject;
		}

		public static GameObject Instantiate( IInitialiser initialiser, GameObject prefab, Vector3 position, Quaternion rotation )
		{
			var gameObject = Object.Instantiate( prefab, position, rotation );
			initialiser.Initialise( gameObject );
			return gameObject;
		}
	}
}
