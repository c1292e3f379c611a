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
		Assert.Equal("  badger ", data.getDataString("config", "name", false));
		Assert.Equal(2, data.getData("world").Count);
	}

	[Fact]
	public void StringWithoutTheHeaderHasNoSections()
	{
		XmlData data = new XmlData("<world><MaxLifes>3</MaxLifes></world>");
		Assert.Null(data.getData("world"));
	}
}
