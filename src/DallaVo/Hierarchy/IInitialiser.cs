using UnityEngine;

namespace DallaVo.Hierarchy
{
	/// <summary>
	/// Sets up each newly made GameObject; handed in by whoever builds a TransformLocator.
	/// </summary>
	public interface IInitialiser
	{
		void Initialise( GameObject gameObject );
	}
}
