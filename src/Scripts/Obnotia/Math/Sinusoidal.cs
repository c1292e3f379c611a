/*
 * A sine ease-out that maps t from 0..1 to 0..1, moving fast at first and slowing toward 1.
 */
namespace Obnotia.Math.Easing
{
	public class Sinusoidal
	{
		public static float easeOut(float t)
		{
			return (float)System.Math.Sin(t * System.Math.PI * 0.5);
		}
	}
}
