using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The close-up screens are its children, found by name; GameManager keeps the open ones here.
/// </summary>
public class UpScreenManager : MonoBehaviour {
	public GameObject blocker;
	public string now_up { get; set; }

	//開いているアップ（下から順）と、それぞれが戻れる拡大画面かどうか
	public List<string> up_names { get; private set; }
	public List<bool> up_looks { get; private set; }

	public void Init () {
		blocker.SetActive (false);
		up_names = new List<string> ();
		up_looks = new List<bool> ();
		now_up = "";
	}
}
