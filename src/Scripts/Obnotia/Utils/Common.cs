/*
 * Random helpers that all draw from one shared System.Random.
 */
namespace Obnotia.Utils
{
	public class Common
	{
		public static System.Random random = new System.Random();

		// max is excluded: GetRandom(0, 2) is a coin.
		public static int GetRandom(int min, int max)
		{
			return random.Next(min, max);
		}

		public static string GetRandomString(string[] values)
		{
			// An empty array throws, because Next(0, 0) returns 0 and values[0] is out of range.
			return values[random.Next(0, values.Length)];
		}

		public static RandomSelector<int> CreateIndexSelector(int count)
		{
			// count 3 gives a selector over 0, 1 and 2. A count of 0 gives an empty one.
			int[] indexes = new int[count];
			for (int i = 0; i < count; i++)
			{
				indexes[i] = i;
			}
			return new RandomSelector<int>(indexes);
		}
	}
}
