/*
 * Draws debug geometry through UnityEngine.Debug.DrawLine. LineAttributes records which DrawLine
 * overload to use, and DrawLine swaps in a shared default instance when a caller passes null.
 * DrawLineFan joins the first point to every other point, and DrawLineStrip joins each pair of
 * consecutive points. Arrows are built as fans and spheres as strips, so every shape reaches Unity
 * one segment at a time.
 */
using System;
using UnityEngine;
using DallaVo.Maths;

namespace DallaVo.Helper
{
	
	public static class DebugHelper
	{
		
		#region DebugDrawing

		/// <summary>
		/// Each constructor fixes the type tag, so DrawLine passes exactly the arguments that were
		/// supplied and Unity's own defaults apply to the rest.
		/// </summary>
		public class LineAttributes
		{
			private enum Type
			{
				Default,
				Colour,
				ColourDuration,
				ColourDurationDepthTest
			}

			private readonly Type type;
			
			
			public readonly Color		colour;
			public readonly float		duration;
			public readonly bool		depthTest;


			public LineAttributes() => type = Type.Default;
			
			public LineAttributes
			(
				Color colour
			)	{
				type = Type.Colour;
				this.colour = colour;
			}

			public LineAttributes
			(
				Color colour, 
				float duration
			)	{
				type = Type.ColourDuration;
				this.colour = colour;
				this.duration = duration;
			}

			public LineAttributes
			(
				Color colour,
				float duration,
				bool depthTest
			)	{
				type = Type.ColourDurationDepthTest;
				this.colour = colour;
				this.duration = duration;
				this.depthTest = depthTest;
			}


			public void DrawLine(Vector3 start, Vector3 end)
			{
				switch (type)
				{
					case Type.Default:
						Debug.DrawLine(start, end);	
						break;
					
					case Type.Colour:
						Debug.DrawLine(start, end, colour);	
						break;

					case Type.ColourDuration:
						Debug.DrawLine(start, end, colour, duration);			
						break;

					case Type.ColourDurationDepthTest:
						Debug.DrawLine(start, end, colour, duration, depthTest);	
						break;

					// This is only reached if type holds a value outside the enum, because every
					// constructor sets one of the four named cases.
					default: throw new ArgumentOutOfRangeException( $"Unexpected type {type}" );
				}
			}
		}

		/// <summary>
		/// This is a shared Type.Default instance, used whenever a helper receives null attributes.
		/// </summary>
		static LineAttributes defaultAttributes = new LineAttributes();
		
		
		public static void DrawLine( Vector3 start, Vector3 end, LineAttributes attributes=null )
		{
			if( attributes == null )
			{
				defaultAttributes.DrawLine( start, end );
				return;
			}
			
			attributes.DrawLine( start, end );
		}

		/// <summary>
		/// points[0] is the hub, so for [a,b,c] this draws a-b and a-c. A single point draws
		/// nothing, and an empty array throws on the first index.
		/// </summary>
		public static void DrawLineFan( Vector3[] points, LineAttributes attributes=null )
		{
			var numPoints = points.Length;

			var from = points[0];
			
			for( var i=1; i<numPoints; ++i )
			{
				var to = points[i];
				
				DrawLine( from, to, attributes );
			}
		}
		
		/// <summary>
		/// For [a,b,c] this draws a-b and b-c. The strip is left open unless the last point repeats
		/// the first.
		/// </summary>
		public static void DrawLineStrip( Vector3[] points, LineAttributes attributes=null )
		{
			var numPoints = points.Length;

			var last = points[0];
			
			for( var i=1; i<numPoints; ++i )
			{
				var current = points[i];
				
				DrawLine( last, current, attributes );

				last = current;
			}
		}

		/// <summary>
		/// The shaft is the fan's first segment, from to back to from. The head is four lines from
		/// the tip to points a quarter of the length back along the axis and a tenth of the length
		/// out to either side. For a length of 4, the head lines end 1 unit back and 0.4 out.
		/// </summary>
		public static void DrawArrow(Vector3 from, Vector3 to, LineAttributes attributes=null)
		{
			var v = to - from;
			var l = v.magnitude;
			var tailLength = (l * 0.25f );
			var tailRadius = (l * 0.1f );
			
			Normal axis			= Normal.FromNonNormalisedVector(v);
			// 0.707 is about cos 45°: when the axis lies within about 45° of forward or of back, up
			// is used as the reference so the cross product stays away from zero.
			Normal perpDirection= Math.Abs(Normal.Dot(axis, Normal.forward)) > 0.707f ? Normal.Cross(axis, Normal.up) : Normal.Cross(axis, Normal.forward);
			// perp1 and perp2 are taken by crossing with the axis, so the two head directions lie
			// across the shaft and at right angles to each other.
			Normal perp1		= Normal.Cross( axis, perpDirection );
			Normal perp2		= Normal.Cross( axis, perp1 );

			DrawLineFan( new[]
			{
				to,
				from,
				to - axis*tailLength + perp2*tailRadius,
				to - axis*tailLength - perp2*tailRadius,
				to - axis*tailLength + perp1*tailRadius,
				to - axis*tailLength - perp1*tailRadius,
			}, attributes);
		}

		/// <summary>
		/// This overload uses a length of 1.
		/// </summary>
		public static void DrawArrow( Vector3 from, Normal direction, LineAttributes attributes=null ) =>
			DrawArrow( from, direction, 1.0f, attributes );
		
		public static void DrawArrow( Vector3 from, Normal direction, float length, LineAttributes attributes=null )
		{
			var to = from + direction*length;
			
			DrawArrow( from, to, attributes );
		}

		/// <summary>
		/// Each of the three segments runs along a world axis and is 2*size long, whatever the
		/// object's orientation.
		/// </summary>
		public static void DrawCrosshair( Vector3 position, float size, LineAttributes attributes=null )
		{
			var up = position + (Vector3.up * size);
			var down = position + (Vector3.down * size);
			var left = position + (Vector3.left * size);
			var right = position + (Vector3.right * size);
			var forward = position + (Vector3.forward * size);
			var backward = position + (Vector3.back * size);
			
			DrawLine(left, right, attributes);
			DrawLine(up, down, attributes);
			DrawLine(forward, backward, attributes);
		}
		
		/// <summary>
		/// This draws three great circles, in the YZ, XZ and XY planes. The loop fills
		/// numSegments+1 points so that the last point, at 360°, meets the first and closes each
		/// strip. For numSegments 4 the angles are 0, 90, 180, 270 and 360. The points buffer is
		/// reused because each loop overwrites every entry.
		/// </summary>
		public static void DrawSphere( Vector3 position, float radius, int numSegments, LineAttributes attributes=null )
		{
			var points = new Vector3[numSegments+1];

			for( var i=0; i<=numSegments; ++i )
			{
				var θ = Angle.degrees360 * i / numSegments;
				
				var circle	= new Vector3( 0f, θ.Sin(), θ.Cos() );

				points[i] = position + circle*radius;
			}
			
			DrawLineStrip( points, attributes );
			
			for( var i=0; i<=numSegments; ++i )
			{
				var θ = Angle.degrees360 * i / numSegments;
				
				var circle	= new Vector3( θ.Sin(), 0.0f, θ.Cos()  );

				points[i] = position + circle*radius;
			}
			
			DrawLineStrip( points, attributes );
			
			for( var i=0; i<=numSegments; ++i )
			{
				var θ = Angle.degrees360 * i / numSegments;
				
				var circle	= new Vector3( θ.Sin(), θ.Cos(), 0.0f );

				points[i] = position + circle*radius;
			}
			
			DrawLineStrip( points, attributes );
		}
		
		#endregion // DebugDrawing
	}
}
