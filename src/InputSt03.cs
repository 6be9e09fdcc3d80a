/*
 * Checks a four-press button code. Each press is recorded, plays its mark tween and locks every
 * button collider. After 0.2 s, BtnCheck does one of three things: re-enables the buttons, reports
 * success to the stage manager through InputAfter, or clears the presses and plays a 1.5 s failure
 * flash before unlocking. Pressing 0, 1, 0, 3 matches answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InputSt03 : MonoBehaviour {
	public Manager03 mana;
	public List<Collider> btncols;
	public List<TweenColor> btnmarks = new List<TweenColor> ();
	List<int> pushes = new List<int> ();
	List<int> answers = new List<int> (){0,1,0,3};


	public void OnBtn(int num){
		AudioController.Play ("btn");
		pushes.Add (num);
		btnmarks [num].PlayForward ();
		// Locking the colliders keeps new presses out while the tween and the check are pending;
		// BtnCheck or IInputNgPost turns them back on.
		for(int i=0;i<btncols.Count;i++){
			btncols [i].enabled = false;
		}
		StartCoroutine (IOnBtn (num));
	}

	IEnumerator IOnBtn(int num){
		yield return new WaitForSeconds (0.1f);
		btnmarks [num].PlayReverse ();

		yield return new WaitForSeconds (0.1f);
		BtnCheck ();
		
	}


	void BtnCheck(){
		if(pushes.Count == answers.Count){
			if(MyExtention.ListEqual (pushes, answers)){
				AudioController.Play ("open");

				mana.InputAfter ();
			}else{
				pushes.Clear ();
				mana.ui.tool.action.obj.SetActive (false);
				for(int i=0;i<btnmarks.Count;i++){
					btnmarks [i].PlayForward ();
				}
				mana.TextShow ("共通セリフ", 2);
				StartCoroutine (IInputNgPost ());
			}
		}else{
			for(int i=0;i<btncols.Count;i++){
				btncols [i].enabled = true;
			}
		}
	}

	IEnumerator IInputNgPost(){
		yield return new WaitForSeconds (1.0f);
		for(int i=0;i<btnmarks.Count;i++){
			btnmarks [i].PlayReverse ();
		}
		yield return new WaitForSeconds (0.5f);
		mana.ui.tool.action.obj.SetActive (true);
		for(int i=0;i<btncols.Count;i++){
			btncols [i].enabled = true;
		}
	}
}
