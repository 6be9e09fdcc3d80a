using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ten-key pad for stage 02; on the right four digits it notifies Manager02.InputAfter.
/// </summary>
public class InputSt02 : MonoBehaviour {
	public Manager02 mana;
	List<int> pushes = new List<int> ();
	/// <summary>
	/// The scene art that hints at the code is not in the project; 4, 1, 3, 2 stands for it.
	/// </summary>
	List<int> answers = new List<int> (){4,1,3,2};

	public void KeyInit () {
		pushes.Clear ();
	}

	public void OnBtn (int num) {
		AudioController.Play ("btn");
		pushes.Add (num);
		if (pushes.Count == answers.Count) {
			if (pushes.ListEqual (answers)) {
				AudioController.Play ("open");
				mana.InputAfter ();
			} else {
				pushes.Clear ();
				mana.TextShow ("共通セリフ", 2);
			}
		}
	}
}
