// Stand-in for the audio toolkit, in place of the sound device: each call prints what it would play.
using System;

public class AudioObject {
	/// <summary>No clip is loaded here, so a sound takes no time.</summary>
	public float clipLength {
		get { return 0f; }
	}
}

public static class AudioController {
	public static AudioObject Play(string audioID) {
		Console.WriteLine("audio: play " + audioID);
		return new AudioObject();
	}

	public static void PlayMusic(string audioID) {
		Console.WriteLine("audio: music " + audioID);
	}

	public static void Stop(string audioID, float fadeOut) {
		Console.WriteLine("audio: stop " + audioID);
	}

	public static void PauseCategory(string categoryName, float fadeOut) {
		Console.WriteLine("audio: pause " + categoryName);
	}

	public static void UnpauseCategory(string categoryName, float fadeIn) {
		Console.WriteLine("audio: unpause " + categoryName);
	}
}
