/*
 * Wraps a Unity Transform: position and rotation read and write world values, while scale uses
 * localScale. AcquireComponent returns an existing component or adds one. The InstantiateChild
 * methods create objects through HierarchyHelper with the stored initialiser, then parent them
 * under this transform.
 */
using DallaVo.Maths;
using UnityEngine;

namespace DallaVo.Hierarchy
{
	
	public class TransformLocator : IComponentLocator, IMutableLocator
	{
		private readonly IInitialiser initialiser;
		private readonly Transform transform;
		
		private GameObject gameObject => transform.gameObject;


		public TransformLocator( IInitialiser initialiser, Transform transform )
		{
			this.initialiser = initialiser;
			this.transform   = transform;
		}



		public Vector3 position
		{
			get => transform.position;
			
			set => transform.position = value;
		}

		public Quaternion rotation
		{
			get => transform.rotation;
			
			set => transform.rotation = value;
		}

		public Vector3 scale
		{
			get => transform.localScale;
			
			set => transform.localScale = value;
		}

		public Normal forward => Normal.FromNormalisedVector(transform.forward);



		/// <summary>
		/// Unity's == null is also true for a destroyed component, so a new one is added in that
		/// case. After the first add, later calls return the component that was added.
		/// </summary>
		public TComponent AcquireComponent<TComponent>() where TComponent : Component
		{
			var component = transform.GetComponent<TComponent>();

			if( component == null )
				component = gameObject.AddComponent<TComponent>();
			
			return component;
		}

		/// <summary>
		/// With worldPositionStays false, the child keeps its local position, rotation and scale
		/// values, which then count relative to this transform rather than to the world.
		/// </summary>
		public void LinkChild(Transform childTransform) =>
			childTransform.SetParent(transform, worldPositionStays:false);

		public GameObject InstantiateChild(GameObject prefab)
		{
			var newGameObject = HierarchyHelper.Instantiate(initialiser, prefab);
			
			LinkChild(newGameObject.transform);

			return newGameObject;
		}

		/// <summary>
		/// If the new object has no parent when it is linked, the given position and rotation end
		/// up as offsets from this transform.
		/// </summary>
		public GameObject InstantiateChild(GameObject prefab, Vector3 position, Quaternion rotation)
		{
			var newGameObject = HierarchyHelper.Instantiate(initialiser, prefab, position, rotation);
			
			LinkChild(newGameObject.transform);

			return newGameObject;
		}
	}
}
