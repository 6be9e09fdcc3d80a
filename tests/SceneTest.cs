using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world, as Unity's is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes the way the host does, and plays commands typed as the host reads them.</summary>
public abstract class SceneTest {
	protected const float Frame = 1f / 60f;

	static SceneTest() {
		SceneManager.sceneLoaded += Program.OnSceneLoaded;
	}

	protected SceneTest() {
		PlayerPrefs.DeleteAll();
	}

	protected static string Scene {
		get { return SceneManager.GetActiveScene().name; }
	}

	protected static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Engine.Advance(Frame);
	}

	/// <summary>Loads a scene and runs its Start.</summary>
	protected static T Start<T>(string scene) where T : Component {
		Load(scene);
		Engine.Advance(0.1f);
		return Find<T>();
	}

	protected static void Play(string commands) {
		foreach (string line in commands.Split('\n')) {
			if (line.Trim() != "") {
				Program.Run(line.Trim());
			}
		}
	}

	protected static T Find<T>() where T : Component {
		return Engine.Objects.SelectMany(obj => obj.GetComponents<T>()).First();
	}

	protected static GameObject Obj(string name) {
		return Engine.Objects.First(obj => obj.name == name);
	}

	/// <summary>The line in the text window, or null when it is closed.</summary>
	protected static string Shown(GameManager mana) {
		return mana.ui.text.obj.activeSelf ? mana.ui.text.label.text : null;
	}

	protected static string Line(string sheet, int index) {
		return EscapeSystem.TextEvent.Read(sheet, index);
	}

	protected static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
