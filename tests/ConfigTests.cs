/*
 * Checks the shipped config resource against the game's loaders. Each loader must read its keys
 * without throwing, both with and without the uncensored flag. Every task named by a day must
 * exist, and its objects must start inside the lanes.
 */
using System.Collections;
using System.Linq;
using EGenerator;
using Obnotia.Data;
using UnityEngine;
using Xunit;

public class ConfigTests
{
	/// <summary>
	/// Host.Reset clears the engine's loaded resources and player prefs and resets resourcesPath,
	/// so each test reads the config afresh.
	/// </summary>
	private static XmlData Load()
	{
		Host.Reset();
		return new XmlData(((TextAsset)Resources.Load("config")).text);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheGamesLoadersReadEveryKeyTheyNeed(bool uncensored)
	{
		XmlData settings = Load();
		Game.uncensored = uncensored;
		Stats.initialize(settings);
		Player.Load(settings);
		World.Load(settings);
		Cobra.Load(settings);
		Bees.Load(settings);
		Mouse.Load(settings);
		Breakable.Load(settings);
		Scorpion.Load(settings);
		ScorpionBoss.Load(settings);
		Eagle.Load(settings);
		Jackal.Load(settings);
		EntitiesObjects.Objects = null;
		EntitiesObjects.Initialize(settings);
		TaskManagerData tasks = new TaskManagerData(settings);
		new DayManagerData(settings);
		Assert.Equal(5, settings.getDataInt("world", "dayCheckPoint"));
		Assert.Equal(54, settings.getDataInt("messages", "counter"));
		for (int i = 0; i < 8; i++)
		{
			// When badwords{i} is "true" and the run is censored, the key is txt{i}c, otherwise
			// txt{i}. For example, badwords3 true with uncensored false reads txt3c.
			Assert.NotEmpty(settings.getDataString("unlockableTxt", bool.Parse(settings.getDataString("unlockableTxt", "badwords" + i)) && !uncensored ? "txt" + i + "c" : "txt" + i));
		}
		for (int i = 0; i < 5; i++)
		{
			Assert.StartsWith("http://", settings.getDataString("moregames", "url_" + i));
		}
		Assert.NotNull(tasks.GetTask(settings.getDataString("world", "miceTask")));
		Assert.False(string.IsNullOrEmpty(Stats.rankName));
	}

	[Theory]
	[InlineData("jackal")]
	[InlineData("eagle")]
	public void EachThiefReadsOnlyItsOwnSection(string section)
	{
		string config = ((TextAsset)Resources.Load("config")).text;
		int start = config.IndexOf("<" + section + ">");
		// Only the text from the section's opening tag to its closing tag is kept, wrapped in a
		// new xmlData root. A loader that reads any key outside its own section therefore fails
		// here.
		XmlData settings = new XmlData("<xmlData version=\"1.0\">" + config.Substring(start, config.IndexOf("</" + section + ">") - start) + "</" + section + "></xmlData>");
		if (section == "jackal")
			Jackal.Load(settings);
		else
			Eagle.Load(settings);
	}

	[Fact]
	public void EveryTaskOfEveryDayExistsAndItsObjectsHaveParameters()
	{
		XmlData settings = Load();
		EntitiesObjects.Objects = null;
		EntitiesObjects.Initialize(settings);
		TaskManagerData tasks = new TaskManagerData(settings);
		int[] withoutParameters = { Factory.ID_ROCK_A, Factory.ID_EMPTY, Factory.ID_WARNING };
		for (int day = 1; day <= DayManagerData.NUM_DAYS; day++)
		{
			for (int section = 1; section <= 4; section++)
			{
				// Task ids are separated by ';' or ','. Trim removes the spaces around each id.
				foreach (string id in settings.getDataString("day_" + day, "sec_" + section).Split(';', ','))
				{
					TaskData task = tasks.GetTask(id.Trim());
					Assert.True(task != null, "day " + day + " names the missing task " + id);
					foreach (ObjectData o in task.objects)
					{
						Assert.True(withoutParameters.Contains(o.id) || EntitiesObjects.GetParams(o.id) != null, "no parameters for " + o.id);
						// Empty and warning entries and ids in the 200s may be anywhere. Every
						// other object must start within the lane y range and to the right of x
						// 480.
						Assert.True(o.id == Factory.ID_EMPTY || o.id == Factory.ID_WARNING || o.id / 100 == 2 || (o.y >= LevelManager.WAY_YAXIS_START && o.y <= LevelManager.WAY_YAXIS_END && o.x > 480), "out of the lanes: " + o.id);
					}
				}
			}
			// The last section of every day must be the mice task.
			Assert.Equal(settings.getDataString("world", "miceTask"), settings.getDataString("day_" + day, "sec_4"));
		}
	}
}
