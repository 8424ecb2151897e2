using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: registers the scenes, loads scene 0 and runs frames as the typed commands say,
/// one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Boot(0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0)
				Run(line.Trim());
	}

	/// <summary>
	/// wait S | press KEY | toggle NAME | show NAME | NAME METHOD [ARG] (a click on a button wired to METHOD).
	/// </summary>
	public static void Run(string command)
	{
		Console.WriteLine("> " + command);
		var words = command.Split(' ', 3);
		string rest = command.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "wait":
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					Engine.Run(seconds);
				else
					Console.WriteLine("Not a number of seconds: " + rest);
				break;
			case "press":
				Engine.Press(rest);
				Engine.Frame();
				break;
			case "toggle":
				var toggle = Find(rest)?.GetComponent<Toggle>();
				if (toggle != null)
					toggle.isOn = !toggle.isOn;
				break;
			case "show":
				var go = Find(rest);
				if (go != null)
					Console.WriteLine(Describe(go));
				break;
			default:
				Find(words[0])?.SendMessage(words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : null);
				break;
		}
	}

	static GameObject Find(string name)
	{
		var go = Engine.Find(name);
		if (go == null)
			Console.WriteLine("No object named " + name);
		return go;
	}

	/// <summary>The object's state: active or not, position, and what its components show.</summary>
	public static string Describe(GameObject go)
	{
		var rt = go.transform as RectTransform;
		string text = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + (rt != null ? ((Vector3)rt.anchoredPosition).ToString() : go.transform.position.ToString());
		foreach (var c in go.GetComponents<Component>())
			if (!(c is Transform))
				text += "\n  " + c.GetType().Name + State(c);
		return text;
	}

	static string State(Component c)
	{
		string s = c is Behaviour b && !b.enabled ? " disabled" : "";
		switch (c)
		{
			case Text t: return s + " text \"" + t.text + "\" alpha " + t.color.a;
			case Image i: return s + " sprite " + i.sprite?.name + " alpha " + i.color.a;
			case SpriteRenderer r: return s + " sprite " + r.sprite?.name + " alpha " + r.color.a;
			case CanvasGroup g: return s + " alpha " + g.alpha + (g.blocksRaycasts ? " blocks input" : "");
			case Toggle t: return s + " isOn " + t.isOn;
			case AudioSource a: return s + (a.mute ? " muted" : " not muted");
			case Animator a: return s + " " + string.Join(" ", a.bools.Select(p => p.Key + "=" + p.Value));
			case Renderer r: return s + " texture offset " + (Vector3)r.material.mainTextureOffset;
			default: return s;
		}
	}
}
