namespace Obnotia.Utils
{
	// Picks random items, never the same one twice in a row when there are two or more.
	public class RandomSelector<T>
	{
		private T[] m_items;
		private int m_last = -1;

		public RandomSelector(T[] items)
		{
			m_items = items;
		}

		public T GetNext()
		{
			int index = Common.random.Next(0, m_items.Length);
			if (m_items.Length > 1 && index == m_last)
			{
				index = (index + 1 + Common.random.Next(0, m_items.Length - 1)) % m_items.Length;
			}
			m_last = index;
			return m_items[index];
		}
	}
}
