using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the host as `dotnet run --project example` does, with its own saved prefs, and
/// keeps what it prints.</summary>
public abstract class SceneTest
{
	protected readonly List<string> printed = new List<string> ();

	protected SceneTest ()
	{
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "game-tests-prefs.txt");
		File.Delete (PlayerPrefs.path);
		Engine.Output = printed.Add;
		Host.Start ();
	}

	protected void Run (params string[] lines)
	{
		foreach (string line in lines)
			Host.Exec (line);
	}

	protected static GameObject Object (string name) => Engine.objects.First (g => g.name == name);

	protected static T Get<T> (string name) => Object (name).GetComponent<T> ();
}
