/*
 * Groups four integer indices, named one through four, into one value.
 */
using UnityEngine;

namespace Obnotia.Graphics
{
	public struct VertexIndex
	{
		public int one;
		public int two;
		public int three;
		public int four;
	}
}
