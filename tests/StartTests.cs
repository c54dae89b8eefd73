/*
 * Runs the whole game through Host with command scripts and checks the log and the saved prefs
 * file. It covers a first start with no save, a save written in the old plain format, and the menu
 * music and match sounds.
 */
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
			Assert.Contains("Loaded 5 level groups, 60 challenge levels", log);
			Assert.Contains("player was null in player prefs!", log);
			Assert.Contains("[Loader] Hidden", log);
			Assert.Contains("[Text] VipCount:", log);
			// The first run has no player in prefs, so it writes a new PlayerData entry.
			Assert.Contains("PlayerData=\"1|", host.Prefs());
		}
	}

	[Fact]
	public void OldSaveIsMovedAndReadBackFromSecurePrefs()
	{
		using (Host host = new Host())
		{
			// A plain prefs file written before the first run makes it convert and read these
			// values.
			System.IO.File.WriteAllText(host.PrefsFile, "globalScore=7\nwaterBottles=5\n");
			string first = host.Run("wait 12;quit");
			Assert.Contains("globalScore: 7, waterBottles: 5", first);
			Assert.DoesNotContain("tutorial has never been played", first);
			// The second run of the same host must load from SecurePrefs without converting again.
			// It reads 6 water, one more than written.
			string log = host.Run("wait 12;quit");
			Assert.DoesNotContain("[SecurePrefs] Converting", log);
			Assert.Contains("globalScore: 7, waterBottles: 6", log);
			Assert.Contains("Loaded 5 textItem objects", log);
			Assert.Contains("Loaded 7 ball objects", log);
			Assert.DoesNotContain("level was not in player prefs! 0\n", log);
			Assert.Contains("Will insert to player:1|", log);
		}
	}

	[Fact]
	public void MenuTracksAlternateAndLevelPlaysCrowdAndEffects()
	{
		using (Host host = new Host())
		{
			System.IO.File.WriteAllText(host.PrefsFile, "globalScore=7\n");
			string log = host.Run("wait 12;click ToChallenges;click Group0;wait 1;click Play;wait 12;shoot Shield1;wait 4;shoot Shield2;wait 4;click ClaimButton;wait 8;quit");
			// Finds msc_menu2, then msc_menu1 after it, then msc_menu2 again after that, so the
			// menu tracks must alternate. The log is passed as the failure message.
			int second = log.IndexOf("playing second music(msc_menu2)");
			int first = log.IndexOf("playing second music(msc_menu1)", second + 1);
			Assert.True(second > 0 && first > 0, log);
			Assert.Contains("playing second music(msc_menu2)", log.Substring(first));
			Assert.Contains("[AudioSource] play msc_stadiumCrowdIdle_01 (loop)", log);
			Assert.Contains("[AudioSource] play snd_ballKick", log);
			Assert.Contains("[AudioSource] play snd_crowdGoal", log);
			Assert.Contains("[AudioSource] stop msc_stadiumCrowdIdle_01", log);
			Assert.DoesNotContain("No sound found", log);
			Assert.DoesNotContain("EXCEPTION", log);
		}
	}
}
