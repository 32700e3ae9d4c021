using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Plays the built host as a user runs it, each game in its own process (the game keeps a static
/// instance), and keeps the lines it printed.
/// </summary>
public class Game {

	/// <summary>Picks up the phone and watches the narration to its end.</summary>
	public const string Intro = "wait 3\nlook Phone\ntrigger\nlook\nwait 45\n";
	/// <summary>On through the loading to the helicopter ride and the tent.</summary>
	public const string ToTent = Intro + "trigger\nwait 5.5\ntrigger\nwait 12\n";
	/// <summary>Collects the weapons and waits for the wave.</summary>
	public const string ToWave = ToTent + "look Pickup0\ntrigger\nlook Pickup1\ntrigger\nlook Pickup2\ntrigger\nlook\nwait 9\n";
	/// <summary>Shoots both enemies.</summary>
	public const string Shoot = "look Enemy0\ntrigger\nlook Enemy1\ntrigger\nlook\n";
	/// <summary>From a cleared wave through the loading into the next level.</summary>
	public const string Next = "wait 2\ntrigger\nwait 5.5\ntrigger\n";

	/// <summary>The lines printed.</summary>
	public readonly string[] lines;

	/// <summary>Plays the commands, in VR mode or tap mode.</summary>
	public Game (string commands, bool vr = false) {
		string host = Path.Combine (AppContext.BaseDirectory, "Example.dll");
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", vr ? $"\"{host}\" vr" : $"\"{host}\"") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using Process process = Process.Start (start);
		process.StandardInput.Write (commands);
		process.StandardInput.Close ();
		lines = process.StandardOutput.ReadToEnd ().Split ('\n', StringSplitOptions.RemoveEmptyEntries);
		process.WaitForExit ();
	}

	/// <summary>Index of the first line at or after from that contains the text, else -1.</summary>
	public int Line (string text, int from = 0) => Array.FindIndex (lines, from, l => l.Contains (text));

	/// <summary>How many lines contain the text.</summary>
	public int Count (string text) => lines.Count (l => l.Contains (text));

	/// <summary>The game time at the start of line i.</summary>
	public float Time (int i) => float.Parse (lines [i].Split (' ') [0]);

	/// <summary>The pitch on a show line.</summary>
	public static float Pitch (string line) => float.Parse (Regex.Match (line, @"angles \((-?[\d.]+)").Groups [1].Value);
}
