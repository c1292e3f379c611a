/*
 * Parses XmlData from strings: values are read by section and key, whitespace is trimmed unless
 * asked not to be, and numbers read the same under different current cultures, including when they
 * are fed through EntitiesObjects.
 */
using System.Globalization;
using EGenerator;
using Obnotia.Data;
using Xunit;

public class XmlDataTests
{
	[Fact]
	public void ReadsSectionsAndKeysAndTrimsValues()
	{
		XmlData data = new XmlData("<xmlData version=\"1.0\">\n<world>\n<MaxLifes> 3 </MaxLifes>\n<speed>0.25</speed>\n</world>\n<config>\n<name>  badger </name>\n</config>\n</xmlData>");
		Assert.Equal(3, data.getDataInt("world", "MaxLifes"));
		Assert.Equal(0.25f, data.getDataFloat("world", "speed"));
		Assert.Equal("badger", data.getDataString("config", "name"));
		// Passing false returns the value untrimmed. getData gives every key of a section.
		Assert.Equal("  badger ", data.getDataString("config", "name", false));
		Assert.Equal(2, data.getData("world").Count);
		// A leading XML declaration is also accepted.
		data = new XmlData("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<xmlData version=\"1.0\"><world><speed>0.25</speed></world></xmlData>");
		Assert.Equal(0.25f, data.getDataFloat("world", "speed"));
	}

	[Fact]
	public void NumbersReadTheSameWhateverTheDevicesLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
			XmlData data = new XmlData("<xmlData version=\"1.0\"><world><speed>0.25</speed><collDown>-10</collDown></world><gameobjects><o104>104;150;1;1;2000;1500;1;0;1500;0.15;0;0.05;0.002;0</o104></gameobjects></xmlData>");
			Assert.Equal(-10, data.getDataInt("world", "collDown"));
			// de-DE writes decimals with a comma, yet "0.25" must still read as 0.25.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Assert.Equal(0.25f, data.getDataFloat("world", "speed"));
			// Objects is cleared before Initialize, so the params come from this data. The finally
			// block clears it again and restores the culture for other tests.
			EntitiesObjects.Objects = null;
			EntitiesObjects.Initialize(data);
			ParamsObject scorpion = EntitiesObjects.GetParams(104);
			Assert.Equal(0.15f, scorpion.SpeedRun);
			Assert.Equal(0.05f, scorpion.SpeedXwave);
			Assert.Equal(0.002f, scorpion.AngularSpeed);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
			EntitiesObjects.Objects = null;
		}
	}

	[Fact]
	public void StringWithoutTheHeaderHasNoSections()
	{
		XmlData data = new XmlData("<world><MaxLifes>3</MaxLifes></world>");
		// Without the xmlData root element, no section is found and getData returns null.
		Assert.Null(data.getData("world"));
	}
}
