/*
 * An axis-aligned box kept as four edges. Actor fills it with top below bottom in value, so y
 * grows downward.
 */
namespace Obnotia.Math
{
	public class Rectangle
	{
		public float left;
		public float top;
		public float right;
		public float bottom;

		public Rectangle(float x, float y, float width, float height)
		{
			// Width and height become right and bottom edges: (10, 20, 30, 40) gives left 10, top
			// 20, right 40, bottom 60.
			SetLimits(x, y, x + width, y + height);
		}

		public void SetLimits(float left, float top, float right, float bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		// Rectangles that only share an edge do not intersect.
		public bool Intersects(Rectangle other)
		{
			// The test assumes left <= right and top <= bottom. Swapped edges give a false result.
			return left < other.right && other.left < right && top < other.bottom && other.top < bottom;
		}
	}
}
