using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsIntroThenMainMenuAndWritesSettings()
	{
		string dir = Game.NewFolder();
		string output = Game.Play(dir, "key Space");
		Assert.Contains("(splash_publisher)", output);
		string menu = Game.Last(output);
		Assert.Contains("Play", menu);
		Assert.Contains("Settings", menu);
		Assert.Contains("Exit", menu);
		Assert.True(File.Exists(Path.Combine(dir, "settings.xml")));
		Assert.True(File.Exists(Path.Combine(dir, "controls.xml")));
	}
}
