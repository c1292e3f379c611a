using UnityEngine;

namespace Obnotia.Renlavio
{
	// Layout in fractions of the screen. "Fixed" sizes are fractions of the 960 x 640 design scaled by resizeFactor.
	public class UIRelative
	{
		public const float DESIGN_WIDTH = 960f;
		public const float DESIGN_HEIGHT = 640f;

		public static float resizeFactor
		{
			get { return Screen.height / DESIGN_HEIGHT; }
		}

		// Screen width in design units against the design's own width.
		public static float aspectCorrection
		{
			get { return Screen.width / resizeFactor / DESIGN_WIDTH; }
		}

		// What centres the scaled design on the screen.
		public static Vector2 GetScreenOffsets()
		{
			return new Vector2((Screen.width - DESIGN_WIDTH * resizeFactor) * 0.5f, (DESIGN_HEIGHT * resizeFactor - Screen.height) * 0.5f);
		}

		public static Vector2 GetScreenOffsetsFixed()
		{
			return GetScreenOffsets();
		}

		public static float xPercentFrom(UIxAnchor anchor, float percent, bool fixedSize = false)
		{
			float x = percent * Width(fixedSize);
			return anchor == UIxAnchor.Left ? x : Width(fixedSize) - x;
		}

		public static float yPercentFrom(UIyAnchor anchor, float percent, bool fixedSize = false)
		{
			float y = percent * Height(fixedSize);
			return anchor == UIyAnchor.Top ? y : Height(fixedSize) - y;
		}

		// In design pixels: callers scale it by resizeFactor.
		public static float yPercentFixedFrom(UIyAnchor anchor, float percent)
		{
			return anchor == UIyAnchor.Top ? percent * DESIGN_HEIGHT : (1 - percent) * DESIGN_HEIGHT;
		}

		internal static float Width(bool fixedSize)
		{
			return fixedSize ? DESIGN_WIDTH * resizeFactor : Screen.width;
		}

		internal static float Height(bool fixedSize)
		{
			return fixedSize ? DESIGN_HEIGHT * resizeFactor : Screen.height;
		}
	}
}
