// Stand-in for the ad service: shows no ad, only prints that one was asked for.
using System;
using UnityEngine;

public class AdInterstitial : MonoBehaviour {
	public static AdInterstitial Instance { get; private set; }

	void Awake() {
		Instance = this;
	}

	public void StageSelectAdShow() {
		Console.WriteLine("ad: stage select");
	}
}
