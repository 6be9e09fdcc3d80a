using UnityEngine;

/// <summary>
/// top, the back button (action) and the move button; each stage's Start shows what it needs.
/// </summary>
public class UI_Toolbar : MonoBehaviour {
	[System.Serializable]
	public class ToolButton {
		public GameObject obj;
	}

	public ToolButton top;
	public ToolButton action;
	public ToolButton move;

	public void Init () {
		top.obj.SetActive (true);
		action.obj.SetActive (false);
		move.obj.SetActive (false);
	}
}
