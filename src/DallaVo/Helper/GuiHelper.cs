/*
 * Draws IMGUI boxes with white text, so these methods belong in OnGUI. One box covers the screen
 * with a centred message; the other is sized to its text and sits above a world position projected
 * by the main camera. Both copy the current skin's box style, so the changes do not alter GUI.skin
 * itself.
 */
using UnityEngine;

namespace DallaVo.Helper
{
	public static class GuiHelper
	{
		/// <summary>
		/// The size is read once, when the class is initialised, so a later resolution change does
		/// not resize this rectangle.
		/// </summary>
		private static readonly Rect screenRect = new Rect
		(
			0,
			0,
			Screen.width,
			Screen.height
		);

		public static void RenderGuiFullscreenMessage( string message, int fontSize=36 )
		{
			var boxStyle = new GUIStyle( GUI.skin.box );

			boxStyle.fontSize			= fontSize;
			boxStyle.alignment			= TextAnchor.MiddleCenter;
			boxStyle.normal.textColor	= Color.white;

			GUI.Box( screenRect, message, boxStyle );
		}
		
		public static void RenderGuiMessageAboveObject( string text, Vector3 objectWorldPosition )
		{
			var boxStyle = new GUIStyle( GUI.skin.box );
		
			var guiText = new GUIContent(text);
			
			var shape			= boxStyle.CalcSize( guiText );
			var screenPosition	= Camera.main.WorldToScreenPoint(objectWorldPosition);

			// WorldToScreenPoint counts y from the bottom but GUI counts from the top, hence the
			// flip. Subtracting shape.y puts the box's bottom edge on the point, and subtracting
			// half of shape.x centres it horizontally. For example, with a screen height of 1080,
			// a point at y 300 and a box 40 high, the box's top lands at 740.
			Vector2 msgScreenPosition = new Vector2
			(
				screenPosition.x - (shape.x / 2),
				Screen.height - screenPosition.y - shape.y
			);
		
			Rect position = new Rect(msgScreenPosition, shape);
		
			boxStyle.alignment			= TextAnchor.UpperLeft;
			boxStyle.normal.textColor	= Color.white;

			GUI.Box( position, guiText, boxStyle );
		}
	}
}
