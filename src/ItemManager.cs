/*
 * Tracks the items held in a fixed row of UI item boxes and which box is currently selected.
 * InitItem must run first: it builds three lists parallel to item_box (sprite, selection
 * highlight, held name) and hides and disables every box. ItemEnable fills the first empty box and
 * ItemDisable empties the first box holding a given name. ChangeItemState drives the selection and
 * writes the result into item_state as the held name plus "_use" or "_up", or empty when nothing
 * is selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour {
	public ItemSetting item_setting;
	public string item_state;

	/// <summary>
	/// Index of the selected box, or -1 when none is; ChangeItemState compares it against the
	/// clicked box to choose the next state.
	/// </summary>
	private int pre_item_state = -1;

	public List<UISprite> item_sprite { get; set; }
	private List<GameObject> item_select { get; set; }
	public List<string> box_state { get; set; }

	public List<GameObject> item_box = new List<GameObject>();
	public void InitItem() {
		item_sprite = new List<UISprite>();
		item_select = new List<GameObject>();
		box_state = new List<string>();

		//設定状態を適用
		for (int i = 0; i < item_box.Count; i++) {
			// Each box needs children named "Item" and "ItemSelect"; index i in all four lists
			// refers to the same box.
			UISprite me = item_box[i].transform.Find("Item").GetComponent<UISprite>();
			GameObject mesel = item_box[i].transform.Find("ItemSelect").gameObject;

			item_sprite.Add(me);
			item_select.Add(mesel);
			box_state.Add("none");

			item_sprite[i].enabled = false;
			item_select[i].SetActive(false);

			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}

	//アイテムを使用可能にする
	public void ItemEnable(string item_name, bool use = true) {
		//stateの処理
		for (int i = 0; i < item_sprite.Count; i++) {
			// A disabled sprite marks a free box, so an item is added to the lowest free index and
			// the same name can fill several boxes.
			if (item_sprite[i].enabled == false) {
				box_state[i] = item_name;
				item_sprite[i].spriteName = item_name;
				item_sprite[i].enabled = true;
				item_box[i].GetComponent<Collider2D>().enabled = true;

				if (use == true) {
					ChangeItemState(i, "use");
				}
				return;
			}
		}
		Debug.Log("その番号のアイテムはデータに存在しません");
	}

	//アイテムを使用不可能にする
	public void ItemDisable(string item_name) {
		for (int i = 0; i < box_state.Count; i++) {
			if (box_state[i] == item_name) {
				// Clearing with "none" drops the selection even when another box was the selected
				// one.
				ChangeItemState(i, "none");
				box_state[i] = "none";
				item_sprite[i].enabled = false;
				item_box[i].GetComponent<Collider2D>().enabled = false;
				return;
			}
		}
		Debug.Log("その番号のアイテムはボックスに存在しません");
	}

	/// <summary>
	/// With no explicit state, repeated calls on one box cycle through use, up and cleared: for a
	/// box holding "key", the first call gives "key_use", the second "key_up" and the third empty
	/// with pre_item_state back to -1. Calling for a different box always starts again at "_use".
	/// </summary>
	public void ChangeItemState(int box_num, string state = "") {
		Debug.Log(box_state[box_num]);
		string state_name = box_state[box_num];
		// Every highlight is hidden first, so at most one box shows as selected after any call.
		for (int i = 0; i < item_select.Count; i++) {
			item_select[i].SetActive(false);
		}

		if (state == "none") {
			item_state = string.Empty;
			pre_item_state = -1;
		}
		else if (state == "use") {
			item_state = box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		else if (state == "up") {
			item_state = box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		else if (pre_item_state != box_num) {
			item_state = box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		else if (pre_item_state == box_num && item_state == box_state[box_num] + "_up") {
			item_state = string.Empty;
			pre_item_state = -1;
		}
		else if (pre_item_state == box_num) {
			item_state = box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
	}

	/// <summary>
	/// Empties every box and the selection together, leaving the lists the same length as after
	/// InitItem.
	/// </summary>
	public void ItemAllReset() {
		item_state = string.Empty;
		pre_item_state = -1;
		for (int i = 0; i < item_select.Count; i++) {
			item_select[i].SetActive(false);
		}

		for (int i = 0; i < box_state.Count; i++) {
			box_state[i] = "none";
			item_sprite[i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}
}
