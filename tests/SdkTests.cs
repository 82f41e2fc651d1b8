using SparrowConfig;
using Xunit;

public class SdkTests
{
	[Fact]
	public void ConfigIsReadFromTheShippedResource ()
	{
		SparrowConfigIO.Load();
		Assert.Equal(Sparrow.AndroidStore.GooglePlay, SparrowConfigIO._store);
		Assert.Equal("1.0", SparrowConfigIO._version);
		Assert.Equal(1, SparrowConfigIO._versionCode);
	}
}
