using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh PlayerPrefs file and signed-out Google Play, loads the real scenes and
/// drives them with the example's commands.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		GooglePlayConnection.SignInFails = false;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
	}

	protected static void Prefs(string lines)
	{
		var file = Path.GetTempFileName();
		File.WriteAllText(file, lines.Replace(' ', '\n'));
		Environment.SetEnvironmentVariable("PLAYERPREFS", file);
	}
	protected static void Boot(int scene) { Engine.Boot(scene); }
	protected static void Do(params string[] commands)
	{
		foreach (var c in commands)
			Program.Run(c);
	}
	protected static GameObject Obj(string name) { return Engine.Find(name); }
	protected static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
	protected static Vector2 Pos(string name) { return ((RectTransform)Obj(name).transform).anchoredPosition; }
	protected static bool Printed(string text) { return Engine.Printed.Any(l => l.Contains(text)); }
	protected static void NoErrors() { Assert.DoesNotContain(Engine.Printed, l => l.StartsWith("Exception")); }

	/// <summary>The menu's intro ends, then Play: the gameplay scene runs.</summary>
	protected static void ToGameplay()
	{
		Boot(1);
		Do("wait 1", "MainuMenuController GamePlay", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	/// <summary>Runs until the player is dead or the time is up.</summary>
	protected static void RunUntilDead(float seconds)
	{
		for (float t = 0; t < seconds && PlayerController.currentState != PlayerController.PlayerStates.dead; t += 0.5f)
			Do("wait 0.5");
	}
}
