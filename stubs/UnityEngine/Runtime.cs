// Stand-in for Unity's runtime services: Time, Debug, Application, PlayerPrefs (in memory for the run),
// Resources with TextAsset (text files under Resources/ beside the running program), Animator, ParticleSystem.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime {
			get { return Engine.frameTime; }
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public static class Application {
		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) {
			Console.WriteLine("open url: " + url);
		}
	}

	public static class PlayerPrefs {
		static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>(StringComparer.Ordinal);

		/// <summary>The stand-in's own: what is saved, for the host to list.</summary>
		public static IReadOnlyDictionary<string, object> Saved {
			get { return saved; }
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return saved.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		}

		public static void SetInt(string key, int value) {
			saved[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			return saved.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}

		public static void SetString(string key, string value) {
			saved[key] = value;
		}

		public static bool HasKey(string key) {
			return saved.ContainsKey(key);
		}

		public static void DeleteAll() {
			saved.Clear();
		}
	}

	public class TextAsset : Object {
		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; }
	}

	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
		}
	}

	public class Animator : Behaviour {
		/// <summary>The stand-in's own: the state last played.</summary>
		public string state { get; private set; }

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
