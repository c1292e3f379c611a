// Runs the Honey Badger scripts as Unity would: one command a line from standard input,
// and after each one the events it caused (levels loaded, sounds, urls, movies, logs).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Stopping at i + 1 keeps a final "--resources" with no value after it from being read. If
		// the flag is given twice, the last value wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--resources")
			{
				Host.resourcesPath = args[i + 1];
			}
		}
		GameHost.Start();
		// Prints the events caused by loading the first level before any command is read.
		PrintEvents();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces collapse, so a blank or all-space line gives no words and is skipped.
			string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			try
			{
				switch (words[0])
				{
					case "quit":
						return 0;
					case "wait":
						// A missing argument throws IndexOutOfRangeException and a bad number
						// throws FormatException. Both are caught below, so the loop goes on.
						GameHost.Wait(Number(words[1]));
						break;
					case "tap":
						GameHost.Tap(Number(words[1]), Number(words[2]));
						break;
					case "hold":
						GameHost.Hold(Number(words[1]), Number(words[2]));
						break;
					case "release":
						GameHost.Release();
						break;
					case "press":
						if (!GameHost.Press(words[1]))
						{
							Console.WriteLine("no shown sprite " + words[1]);
						}
						break;
					case "screen":
						foreach (string shown in GameHost.Screen())
						{
							Console.WriteLine(shown);
						}
						break;
					default:
						Console.WriteLine("commands: wait S, tap X Y, press NAME, hold X Y, release, screen, quit");
						break;
				}
			}
			catch (IndexOutOfRangeException)
			{
				Console.WriteLine("missing argument for " + words[0]);
			}
			catch (FormatException)
			{
				Console.WriteLine("not a number in: " + line);
			}
			// Events are printed after every command line, including one that failed with a
			// message.
			PrintEvents();
		}
		return 0;
	}

	private static float Number(string text)
	{
		// The invariant culture makes "0.5" parse on any locale, while "0,5" throws
		// FormatException.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static void PrintEvents()
	{
		foreach (string e in Host.TakeEvents())
		{
			Console.WriteLine(e);
		}
	}
}
