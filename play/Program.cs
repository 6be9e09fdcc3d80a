// The host example: does Unity's part on the engine stand-in. It loads a scene, feeds it the player's taps
// typed on standard input, one command a line, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	/// <summary>
	/// One frame at 60 frames a second. It is advanced once after loading and once after every tap.
	/// </summary>
	const float frame = 1f / 60f;

	public static int Main(string[] args) {
		// Exactly one argument, the scene name; anything else exits with code 2.
		if (args.Length != 1) {
			Console.Error.WriteLine("usage: dotnet run --project play -- <scene>");
			return 2;
		}
		Console.OutputEncoding = Encoding.UTF8;
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.LoadScene(args[0]);
		// Advances one frame after loading, before the first command is read.
		Engine.Advance(frame);
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			// Blank lines and lines starting with # are skipped, so a script can hold notes.
			if (line == "" || line.StartsWith("#")) {
				continue;
			}
			Run(line);
			// The state line is printed after every command, including unknown ones.
			PrintState();
		}
		return 0;
	}

	/// <summary>Builds the scene's classes, with the input panels that no field of its manager reaches.</summary>
	public static void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
		Type[] types = SceneClasses(scene.name);
		if (types == null) {
			Console.WriteLine("scene: " + scene.name + " (not in this project)");
			return;
		}
		Console.WriteLine("scene: " + scene.name);
		Dictionary<string, int> counts = new Dictionary<string, int>();
		// Only Stage05 passes a count (cards = 5); every other scene gets an empty dictionary.
		if (scene.name == "Stage05") {
			counts["cards"] = 5;
		}
		Engine.Build(counts, types);
	}

	static Type[] SceneClasses(string scene_name) {
		switch (scene_name) {
		case "Stage02": return new[] { typeof(Manager02) };
		case "Stage03": return new[] { typeof(Manager03), typeof(InputSt03) };
		case "Stage04": return new[] { typeof(Manager04), typeof(MakeCandyInput) };
		case "Stage05": return new[] { typeof(Manager05) };
		case "Stage06": return new[] { typeof(Manager06), typeof(LockInputSt06) };
		case "Stage07": return new[] { typeof(Manager07) };
		case "StageSelect": return new[] { typeof(SelectManager) };
		}
		// Otherwise, any concrete MonoBehaviour in the game assembly named exactly like the scene.
		// Null means OnSceneLoaded reports it as not in this project.
		Type type = typeof(GameManager).Assembly.GetType(scene_name);
		return type != null && !type.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(type) ? new[] { type } : null;
	}

	/// <summary>Runs one command: wait, tap, show, prefs, or a public method that the scene wires to a tap.</summary>
	public static void Run(string line) {
		// The line is trimmed and non-empty, so words[0] always exists. A "wait" or "tap" with no
		// argument throws.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string[] args = words.Skip(1).ToArray();
		switch (words[0]) {
		case "wait":
			Engine.Advance(float.Parse(args[0], CultureInfo.InvariantCulture));
			return;
		case "tap":
			// A tap on a name with no object falls through to "no such command", not to Call.
			GameObject target = Find(args[0]);
			if (target != null) {
				Engine.Tap(target);
				Engine.Advance(frame);
				return;
			}
			break;
		case "show":
			foreach (string name in args) {
				GameObject obj = Find(name);
				Console.WriteLine(name + ": " + (obj != null && obj.activeSelf ? "on" : "off"));
			}
			return;
		case "prefs":
			foreach (KeyValuePair<string, object> pref in PlayerPrefs.Saved) {
				Console.WriteLine("pref " + pref.Key + "=" + pref.Value);
			}
			return;
		default:
			if (Call(words[0], args)) {
				return;
			}
			break;
		}
		Console.WriteLine("no such command: " + line);
	}

	/// <summary>Unity's event wiring: a public method of a component in the scene, by name or Class.Method.</summary>
	static bool Call(string command, string[] args) {
		// With "Class.Method", the class must equal the type's short Name. With no dot, any
		// component's method matches.
		int dot = command.LastIndexOf('.');
		string class_name = dot < 0 ? null : command.Substring(0, dot);
		string method_name = command.Substring(dot + 1);
		foreach (GameObject obj in Engine.Objects.ToArray()) {
			foreach (MonoBehaviour behaviour in obj.GetComponents<MonoBehaviour>()) {
				if (class_name != null && behaviour.GetType().Name != class_name) {
					continue;
				}
				foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)) {
					ParameterInfo[] parameters = method.GetParameters();
					// The argument count must lie between the required and total parameter counts.
					// The first fitting method wins, and no other is tried if its conversion
					// throws.
					if (method.Name != method_name || args.Length > parameters.Length || args.Length < parameters.Count(p => !p.IsOptional)) {
						continue;
					}
					object[] values = new object[parameters.Length];
					for (int i = 0; i < parameters.Length; i++) {
						// Trailing arguments left out take their declared default values.
						values[i] = i < args.Length ? Arg(parameters[i].ParameterType, args[i]) : parameters[i].DefaultValue;
					}
					method.Invoke(behaviour, values);
					return true;
				}
			}
		}
		return false;
	}

	static object Arg(Type type, string text) {
		if (type == typeof(GameObject)) {
			// An unknown name gives a new GameObject with that name, never null.
			return Find(text) ?? new GameObject(text);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name) {
		return Engine.Objects.FirstOrDefault(obj => obj.name == name);
	}

	/// <summary>In a GameManager scene: the screen, the upscreen, the text shown, the items and the selection.</summary>
	static void PrintState() {
		GameManager mana = Engine.Objects.SelectMany(obj => obj.GetComponents<GameManager>()).FirstOrDefault();
		if (mana == null) {
			return;
		}
		List<string> items = new List<string>();
		// Boxes holding "none" are skipped; the others print as index:name, e.g. "0:item_stone".
		for (int i = 0; mana.item.box_state != null && i < mana.item.box_state.Count; i++) {
			if (mana.item.box_state[i] != "none") {
				items.Add(i + ":" + mana.item.box_state[i]);
			}
		}
		// The text shows only while the text window is active.
		string text = mana.ui.text.obj.activeSelf ? mana.ui.text.label.text : null;
		Console.WriteLine("[" + SceneManager.GetActiveScene().name + " screen=" + mana.screen.now_screen + " up=" + Or(mana.up_screen.now_up)
			+ " text=" + Or(text) + " items=" + Or(string.Join(",", items)) + " state=" + Or(mana.item.item_state) + "]");
	}

	static string Or(string value) {
		return string.IsNullOrEmpty(value) ? "-" : value;
	}
}
