using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Console host: plays the engine's part. It starts scene 0 and reads a command a line:
/// "&lt;object&gt; &lt;method&gt; [number]" taps a button wired to that method, "wait &lt;seconds&gt;" runs
/// the game on, "key Escape" presses a key and "show" prints the screen.
/// </summary>
public static class Program {
	public static void Main () {
		Engine.build = Scenes.Build;
		Engine.Start (0);
		string line;
		while (Engine.running && (line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words [0] == "show") {
				Console.Write (Engine.Screen ());
			} else if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
				Engine.Run (seconds);
			} else if (words [0] == "key" && words.Length == 2 && Enum.TryParse<KeyCode> (words [1], out var key)) {
				Engine.Press (key);
				Engine.Step ();
			} else if (words.Length >= 2) {
				int? value = null;
				if (int.TryParse (words [^1], out var number) && words.Length >= 3) {
					value = number;
					words = words [..^1];
				}
				var name = string.Join (" ", words [..^1]);
				var target = GameObject.Find (name);
				if (target == null) {
					Console.WriteLine ("no object named " + name);
					continue;
				}
				Engine.Step (() => target.SendMessage (words [^1], value));
			} else {
				Console.WriteLine ("unknown command: " + line);
			}
		}
	}
}
