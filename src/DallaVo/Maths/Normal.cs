using UnityEngine;

namespace DallaVo.Maths
{
	/// <summary>
	/// A direction of unit length.
	/// </summary>
	public readonly struct Normal
	{
		private readonly Vector3 vector;
		
		
		private Normal( Vector3 vector ) => this.vector = vector;


		public static Normal forward => new Normal( Vector3.forward );
		public static Normal up => new Normal( Vector3.up );

		/// <summary>
		/// The vector must already be of unit length; it is not checked.
		/// </summary>
		public static Normal FromNormalisedVector( Vector3 vector ) => new Normal( vector );

		public static Normal FromNonNormalisedVector( Vector3 vector ) => new Normal( vector.normalized );

		public static float Dot( Normal a, Normal b ) => Vector3.Dot( a.vector, b.vector );

		/// <summary>
		/// Normalised, since the cross product of two unit vectors is shorter unless they are perpendicular.
		/// </summary>
		public static Normal Cross( Normal a, Normal b ) => FromNonNormalisedVector( Vector3.Cross( a.vector, b.vector ) );

		public static Vector3 operator *( Normal normal, float length ) => normal.vector * length;

		public static implicit operator Vector3( Normal normal ) => normal.vector;
	}
}
