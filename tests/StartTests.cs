using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunLoadsDataShowsMenuAndSaves()
	{
		using (Host host = new Host())
		{
			string log = host.Run("wait 12;texts;quit");
			Assert.Contains("[Loading sequencer] : 7. Updaters Created and Initialized.", log);
			Assert.Contains("[Loader] Hidden", log);
			Assert.Contains("[Text] VipCount:", log);
			Assert.Contains("msc_menu2", log);
			Assert.Contains("globalScore", host.Prefs());
		}
	}
}
