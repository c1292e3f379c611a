/*
 * Holds one texture's UV rectangle plus its frame and size rectangles.
 */
using UnityEngine;

namespace Obnotia.Graphics
{
	public struct TextureInfo
	{
		public UVRect uvRect;
		public Rect frame;
		public Rect sourceSize;
		public Rect originalSize;
	}
}
