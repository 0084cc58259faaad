using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game as the example does, with a save folder of its own, and keeps what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

	protected GameTest()
	{
		Console.SetOut(output);
	}

	protected void Launch(MediationType mediation = MediationType.Priority)
	{
		GameScenes.Launch(mediation, saveFolder);
	}

	protected void LaunchGameplay()
	{
		Launch();
		Program.Press("GSF_MainMenu.PlayBtn");
		Program.Press("GSF_PlayerSelection.PlayLevel");
		Host.Wait(0.1f);
	}

	/// <summary>
	/// How many lines printed since the last call contain the text.
	/// </summary>
	protected int Printed(string text)
	{
		int count = Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
		output.GetStringBuilder().Clear();
		return count;
	}

	protected static GameObject Obj(string name)
	{
		return Host.Objects.First(o => o.name == name);
	}

	protected static T Find<T>() where T : Component
	{
		return Host.Objects.SelectMany(o => o.components).OfType<T>().First();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
	}
}
