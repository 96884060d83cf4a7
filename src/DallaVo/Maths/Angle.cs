/*
 * An angle held in radians, made from a full turn and scaled by integers; for example, degrees360
 * / 4 is a quarter turn, with Sin() about 1.
 */
using System;

namespace DallaVo.Maths
{
	public readonly struct Angle
	{
		private readonly float radians;
		
		
		private Angle( float radians ) => this.radians = radians;


		public static Angle degrees360 => new Angle( 2f * MathF.PI );

		public static Angle operator *( Angle angle, int factor ) => new Angle( angle.radians * factor );

		public static Angle operator /( Angle angle, int divisor ) => new Angle( angle.radians / divisor );

		public float Sin() => MathF.Sin( radians );

		public float Cos() => MathF.Cos( radians );
	}
}
