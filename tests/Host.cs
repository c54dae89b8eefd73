using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host program in a fresh process, as a player would, with a prefs file of its own.</summary>
public sealed class Host : IDisposable
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "gamehost-" + Guid.NewGuid().ToString("N"));
	public string PrefsFile { get { return Path.Combine(Folder, "prefs.txt"); } }

	public Host()
	{
		Directory.CreateDirectory(Folder);
	}

	/// <summary>Feeds the commands on standard input and returns everything the run printed.</summary>
	public string Run(string commands, params string[] args)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = Folder,
		};
		info.ArgumentList.Add(typeof(Program).Assembly.Location);
		info.ArgumentList.Add("--prefs");
		info.ArgumentList.Add(PrefsFile);
		foreach (string a in args) info.ArgumentList.Add(a);
		using (Process p = Process.Start(info))
		{
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(240000), "host did not end");
			return output + err.Result;
		}
	}

	/// <summary>Changes (or reads) this host's save in-process through the game's own SecurePrefs, both tutorial parts stored as done.</summary>
	public void Save(Action edit)
	{
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.PrefsFile = PrefsFile;
		UnityEngine.Engine.LoadPrefs();
		SecurePrefs.SetInt("tutorial.part1_completed", 1);
		SecurePrefs.SetInt("tutorial.part2_completed", 1);
		edit();
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Engine.PrefsFile = null;
	}

	/// <summary>The game started in-process on an empty in-memory save with the given tutorial parts stored as done;
	/// the tutorial's statics are cleared first, as a run left by another test may have set them.</summary>
	public static void Boot(int part1 = 1, int part2 = 1, float seconds = 12)
	{
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.PrefsFile = null;
		GameDataHolder.tutorialInProgress = PaneSwipeNew.swipeDisabled = false;
		SecurePrefs.SetInt("tutorial.part1_completed", part1);
		SecurePrefs.SetInt("tutorial.part2_completed", part2);
		Scenes.Register();
		UnityEngine.Engine.LoadScene(0);
		UnityEngine.Engine.Run(seconds);
	}

	public string Prefs()
	{
		return File.ReadAllText(PrefsFile);
	}

	public void Dispose()
	{
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}
}
