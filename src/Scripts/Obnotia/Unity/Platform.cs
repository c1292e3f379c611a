using UnityEngine;

namespace Obnotia.Unity
{
	public class Platform
	{
		public static void Warn(string message)
		{
			Debug.LogWarning(message);
		}

		public static void Error(string message)
		{
			Debug.LogError(message);
		}
	}

	// A debug log panel: its lines go to the log.
	public class Panel
	{
		public void Write(string message)
		{
			Debug.Log(message);
		}
	}
}
