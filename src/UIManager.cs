/*
 * Holds the scene's UI panels and starts them up. InitUI calls Init only on the toolbar, menu,
 * joint, hint, fade and magic panels that are assigned, skipping any left null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using EscapeSystem;

public class UIManager : MonoBehaviour {
	//変数宣言はならべて
	public UI_Toolbar tool;
	public UI_Menu menu;
	public UI_Joint joint;
	public UI_Hint hint;
	public UI_Clear clear;
	public UI_Text text;
	public UI_Character chara;
	public UI_BackLog log;
	public UI_Fade fade;
	public HintTextDL text_dl;

	TextEvent text_event;

	public UI_MagicBook magic;

	public void InitUI() {
		if (tool != null) { tool.Init(); }
		if (menu != null) { menu.Init(); }
		if (joint != null) { joint.Init(); }
		if (hint != null) { hint.Init(); }
		if (fade != null) { fade.Init(); }
		if (magic != null) { magic.Init(); }
	}
}
