/*
 * Switches between background screens by moving GameObjects rather than enabling them. InitScreen
 * must run first: it records screen 0's starting position as the centre. ScreenMove maps a name to
 * an index in screen_set, then swaps positions so that the new screen sits at the centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour {
	private Vector3 center_pos { get; set; }
	public int now_screen { get; set; }
	public int prev_screen { get; set; }

	public List<GameObject> screen_set;
	public List<string> screen_name;
	public GameObject blocker;
	public GameObject[] kuniku;

	public void InitScreen() {
		center_pos = screen_set[0].transform.localPosition;	//focus_point   
		now_screen = 0;

		// On "ios_tablet" the first two kuniku objects are shown and the third is hidden, so this
		// needs at least three entries.
		if (PlayerPrefs.GetString("use_terminal", "smartphone") == "ios_tablet") {
			kuniku[0].SetActive(true);
			kuniku[1].SetActive(true);
			kuniku[2].SetActive(false);
		}

	}
	public void ScreenMove(string stagename) {
		switch (stagename) {
			case "Screen_00":		//接続画面
				prev_screen = now_screen;
				now_screen = 0;
				break;
			case "Screen_01":		//マップ1
				prev_screen = now_screen;
				now_screen = 1;
				break;
			case "Screen_02":		//マップ2（駅）																																																																		
				prev_screen = now_screen;
				now_screen = 2;
				break;
			case "Screen_03":		//マップ3（トイレ）
				prev_screen = now_screen;
				now_screen = 3;
				break;
			case "Screen_04":		//マップ4（ソファ）
				prev_screen = now_screen;
				now_screen = 4;
				break;
			case "Screen_05":
				prev_screen = now_screen;
				now_screen = 5;
				break;
			case "Screen_06":
				prev_screen = now_screen;
				now_screen = 6;
				break;
			// Any other name leaves now_screen and prev_screen as they were before the positions
			// are adjusted.
			default:
				break;
		}

		//前の背景 位置調整_(┐「ε:)_
		Vector3 pre_pos = screen_set[now_screen].transform.localPosition;
		screen_set[prev_screen].transform.localPosition = pre_pos;

		//現在の背景　位置合わせ
		screen_set[now_screen].transform.localPosition = center_pos;
	}
}
