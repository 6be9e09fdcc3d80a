using UnityEngine;

/// <summary>
/// A panel of the UI that starts hidden.
/// </summary>
public class UI_Panel : MonoBehaviour {
	public GameObject obj;

	public void Init () {
		obj.SetActive (false);
	}
}
