using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using EscapeSystem;

/// <summary>
/// Base of every stage and of the opening room: sets up the parts, passes taps to Gimmic, and keeps the
/// upscreens, the text window, the items, the screens and the magic book for the stages.
/// </summary>
public abstract class GameManager : MonoBehaviour {
	public UIManager ui;
	public ScreenManager screen;
	public UpScreenManager up_screen;
	public ItemManager item;

	/// <summary>
	/// Start is a coroutine, so a stage can override it and continue after this setup.
	/// </summary>
	protected virtual IEnumerator Start () {
		ui.InitUI ();
		screen.InitScreen ();
		item.InitItem ();
		up_screen.Init ();
		ui.text.Init ();
		yield return null;
	}

	void Update () {
		// StageUpdate runs every frame, before the tap is handled.
		StageUpdate ();
		if (Input.GetMouseButtonDown (0)) {
			Transform obj3d = null;
			Transform obj2d = null;
			RaycastHit hit;
			// Both a 3D ray and a 2D point test run. Either result may be null, and Gimmic gets
			// both.
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
				obj3d = hit.transform;
			}
			Collider2D col2d = Physics2D.OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
			if (col2d != null) {
				obj2d = col2d.transform;
			}
			Gimmic (obj3d, obj2d);
		}
	}

	protected abstract void StageUpdate ();

	/// <summary>
	/// A tap on an item box selects it; a second tap on the same box shows the item's close-up.
	/// </summary>
	protected virtual void Gimmic (Transform obj3d = null, Transform obj2d = null) {
		if (obj2d != null) {
			// A box is recognised by identity in item_box; -1 means the tap was not on a box.
			int box_num = item.item_box.IndexOf (obj2d.gameObject);
			if (box_num >= 0) {
				item.ChangeItemState (box_num);
				// After the state change, an "_up" state opens a pop-up named after the item
				// itself.
				if (item.item_state.EndsWith ("_up")) {
					UpscreenShow (item.box_state [box_num], "upscreen", false);
				}
			}
		}
	}

	public virtual void TapBtnAction (string text_gimmic = "") {
	}

	public virtual void LocationEvent (int screen_num) {
	}

	//アップスクリーン（is_look: 戻れる拡大画面、false はテキストやアイテムのポップアップ）
	public void UpscreenShow (string up_name, string se, bool is_look = false) {
		AudioController.Play (se);
		// Showing the current upscreen again leaves the stack alone. A different one hides the old
		// top but keeps it stacked under the new one.
		if (up_screen.now_up != up_name) {
			if (up_screen.now_up != "") {
				UpObj (up_screen.now_up).SetActive (false);
			}
			UpObj (up_name).SetActive (true);
			up_screen.up_names.Add (up_name);
			up_screen.up_looks.Add (is_look);
			up_screen.now_up = up_name;
		}
		// Any upscreen swaps the move tool for the action tool.
		ui.tool.move.obj.SetActive (false);
		ui.tool.action.obj.SetActive (true);
	}

	public void UpscreenBack () {
		UpscreenPop ();
		// After the pop, the new top is shown again; an empty stack brings back the main tools.
		int last = up_screen.up_names.Count - 1;
		if (last >= 0) {
			up_screen.now_up = up_screen.up_names [last];
			UpObj (up_screen.now_up).SetActive (true);
		} else {
			up_screen.now_up = "";
			MainTools ();
		}
	}

	/// <summary>
	/// Closes every upscreen; with is_event the calling event sets the tools itself.
	/// </summary>
	public void UpscreenClose (bool is_event) {
		while (up_screen.up_names.Count > 0) {
			UpscreenPop ();
		}
		up_screen.now_up = "";
		// With is_event, the move button and the book button stay as they are.
		if (!is_event) {
			MainTools ();
		}
	}

	void UpscreenPop () {
		int last = up_screen.up_names.Count - 1;
		if (last >= 0) {
			UpObj (up_screen.up_names [last]).SetActive (false);
			up_screen.up_names.RemoveAt (last);
			up_screen.up_looks.RemoveAt (last);
		}
	}

	GameObject UpObj (string up_name) {
		// up_name must name a child of up_screen.
		return up_screen.transform.Find (up_name).gameObject;
	}

	void MainTools () {
		ui.tool.move.obj.SetActive (true);
		ui.magic.bookbtn.SetActive (true);
	}

	public void TextShow (string sheet, int index) {
		ui.text.label.text = TextEvent.Read (sheet, index);
		ui.text.obj.SetActive (true);
	}

	//戻るボタン: テキストを閉じる（その下のポップアップも）、テキストがなければアップを一つ戻る
	public virtual void BackBtnAction () {
		// Closing text also lowers the blocker. A pop-up (is_look false) on top goes with the
		// text, but a close-up stays.
		if (ui.text.obj.activeSelf) {
			ui.text.obj.SetActive (false);
			up_screen.blocker.SetActive (false);
			int last = up_screen.up_looks.Count - 1;
			if (last >= 0 && !up_screen.up_looks [last]) {
				UpscreenBack ();
			}
		} else if (up_screen.now_up != "") {
			UpscreenBack ();
		}
	}

	public void ItemGet (string item_name, bool use = true, bool se = true) {
		item.ItemEnable (item_name, use);
		if (se) {
			AudioController.Play ("get");
		}
	}

	public void ItemUse (string item_name) {
		item.ItemDisable (item_name);
	}

	public void LocationMove (string screen_name) {
		screen.ScreenMove (screen_name);
		ui.tool.move.obj.SetActive (true);
		// LocationEvent gets the screen index after the move.
		LocationEvent (screen.now_screen);
	}

	public void OnScr02Move () {
		LocationMove ("Screen_02");
	}

	public void OnScr03Move () {
		LocationMove ("Screen_03");
	}

	public void OnScr04Move () {
		LocationMove ("Screen_04");
	}

	public void OnScr05Move () {
		LocationMove ("Screen_05");
	}

	public void OnDeskScr01 () {
		UpscreenShow ("Up_DeskScr01", "upscreen", true);
	}

	public void OnScr01Shelf () {
		UpscreenShow ("Up_Scr01Shelf", "upscreen", true);
	}

	public void OnKitchenBowl () {
		UpscreenShow ("Up_Bowl", "upscreen", true);
	}

	public void OnPost () {
		UpscreenShow ("Up_Post", "upscreen", true);
	}

	public void UiBookShow () {
		ui.magic.book.SetActive (true);
		ui.magic.bookbtn.SetActive (false);
	}

	public virtual void MgicCloseEvent () {
		ui.magic.book.SetActive (false);
		ui.magic.bookbtn.SetActive (true);
	}

	protected IEnumerator SceneMove (string scene_name) {
		yield return StartCoroutine (ui.fade.FadeOut (0.5f));
		SceneManager.LoadScene (scene_name);
	}

	/// <summary>
	/// Saves ClearStage N for scene StageN (as SelectManager reads it), then returns to the stage select.
	/// </summary>
	protected IEnumerator StageClear () {
		// The blocker is raised and not lowered here; the scene is replaced afterwards.
		screen.blocker.SetActive (true);
		// Takes the first run of digits: "Stage05" gives "05", saved as ClearStage5. A name with
		// no digits makes int.Parse throw.
		string stage_num = Regex.Match (SceneManager.GetActiveScene ().name, "[0-9]+").Value;
		PlayerPrefs.SetInt ("ClearStage" + int.Parse (stage_num), 1);
		AudioController.Play ("clear");
		ui.clear.obj.SetActive (true);
		// The clear panel stays up 2 seconds, then a 0.5 second fade runs before the load.
		yield return new WaitForSeconds (2f);
		yield return StartCoroutine (SceneMove ("StageSelect"));
	}
}
