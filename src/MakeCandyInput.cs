/*
 * Collects the player's ingredient inputs at the candy bowl and checks them against a fixed
 * eight-entry sequence. OnCandyMake appends 0 (left powder), 1 (right powder) or 2 (cup) to
 * powderin, hides the tool bars, raises the blocker and starts a timed animation coroutine. Each
 * coroutine ends in CandyCheck, which completes the candy through Manager04.CandyKanse, clears a
 * full wrong sequence, or restores input so the next ingredient can be added.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// ステージ
/// </summary>
public class MakeCandyInput : MonoBehaviour {
	public Manager04	mana;
	public GameObject	leftpowder;		//こなだよ
	public GameObject	rightpowder;	//こなだよ
	public GameObject	usecup;			//コップだよ
	public TweenAlpha	leftuse;		//粉～
	public TweenAlpha	rightuse;		//粉～
	public TweenAlpha	cupnaname;		//コップ砂だよ
	public Collider		makecol;		//ここにおいてあるやつだよ


	/// <summary>
	/// Inputs in the order they were made; a partial sequence persists between taps and is cleared
	/// only after all eight entries are in and do not match.
	/// </summary>
	private List<int>	powderin = new List<int>();
	/// <summary>
	/// Eight entries, so CandyCheck compares only once powderin reaches that count.
	/// </summary>
	private List<int>	answers  = new List<int>() { 2, 0,1,1,0,0,1, 2 };

	//ここにコップについての処理
	public void OnCandyMake(int num) {
			if (num == 0) {
				AudioController.Play("powder");
				powderin.Add(0);
				leftuse.PlayForward();
				mana.ui.tool.top.obj.SetActive(false);
				mana.ui.tool.action.obj.SetActive(false);
				// The blocker stays up until CandyCheck or CandyKanse lowers it, so no further
				// ingredient is added while an animation runs.
				mana.up_screen.blocker.SetActive(true);
				StartCoroutine(IPowderLeft());
			}else if (num == 1) {
				AudioController.Play("powder");
				powderin.Add(1);
				rightuse.PlayForward();
				mana.ui.tool.top.obj.SetActive(false);
				mana.ui.tool.action.obj.SetActive(false);
				mana.up_screen.blocker.SetActive(true);
				StartCoroutine(IPowderRight());
			}else if (num == 2) {
				// The cup plays no sound here; IUseCup plays it after a 0.5 s delay.
				powderin.Add(2);
				mana.ui.tool.top.obj.SetActive(false);
				mana.ui.tool.action.obj.SetActive(false);
				mana.up_screen.blocker.SetActive(true);
				StartCoroutine(IUseCup());
			}
	}

	//左の粉使用中
	IEnumerator IPowderLeft() {
		// The powder tween shows for 0.6 s and fades for 0.6 s, so the check runs 1.2 s after the
		// tap.
		yield return new WaitForSeconds (0.6f);
		leftuse.PlayReverse ();
		yield return new WaitForSeconds (0.6f);
		CandyCheck ();
	}
	//右の粉使用中
	IEnumerator IPowderRight() {
			yield return new WaitForSeconds (0.6f);
			rightuse.PlayReverse ();
			yield return new WaitForSeconds (0.6f);
			CandyCheck ();
	}
	//コップン使用
	IEnumerator IUseCup() {
		yield return new WaitForSeconds (0.5f);
		AudioController.Play("water");
		usecup.GetComponent<TweenAlpha>().PlayForward();
		cupnaname.PlayForward ();

		yield return new WaitForSeconds (1f);
		cupnaname.PlayReverse();
		usecup.GetComponent<TweenAlpha>().PlayReverse();

		yield return new WaitForSeconds (0.6f);
		usecup.SetActive (true);
		CandyCheck ();
	}

	void CandyCheck(){
		//答えと入ったものが同じだったら
		if (powderin.Count == answers.Count) {
			if (powderin.ListEqual(answers)) {
				AudioController.Play("pan");
				mana.CandyKanse ();
			} else {
				//でなかったら
				powderin.Clear ();
				mana.UpscreenClose (false);
				mana.ui.tool.top.obj.SetActive(true);
				mana.up_screen.blocker.SetActive (false);
				mana.UpscreenShow ("Up_Text", "upscreen", false);
				mana.TextShow ("ステージ04セリフ", 21);
			}
		}else{
			// Under eight entries the bars and blocker are restored for the next input.
			mana.ui.tool.top.obj.SetActive(true);
			mana.ui.tool.action.obj.SetActive(true);
			mana.up_screen.blocker.SetActive(false);
		}
	}
}
