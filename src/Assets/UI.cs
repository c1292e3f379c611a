/*
 * Defines enums for animated properties, text line wrapping, and horizontal and vertical anchors.
 */
namespace Obnotia.Renlavio
{
	public enum UIAnimationProperty
	{
		Position,
		LocalScale,
		EulerAngles,
		Alpha,
		Color
	}

	public enum UITextLineWrapMode
	{
		None,
		AlwaysHyphenate,
		MinimumLength
	}

	public enum UIxAnchor
	{
		Left,
		Right
	}

	public enum UIyAnchor
	{
		Top,
		Bottom
	}
}
