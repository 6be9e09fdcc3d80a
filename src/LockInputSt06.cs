/*
 * Handles entry of a three-digit code. Each digit press shows that digit's object, turns its
 * collider off and records its index. Index 8 is the confirm key: after a 0.2 s delay the recorded
 * input is compared with the answer, success goes to mana.TableInputAfter, and failure clears the
 * input and shows a line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LockInputSt06 : MonoBehaviour {
	public Manager06 mana;

	public List<Collider>btncols = new List<Collider>();	//数字コライダのリスト
	public List<GameObject>btns = new List<GameObject>();	//数字オブジェクトのリスト

	/// <summary>
	/// A pressed digit's collider stays off until a reset, so each digit can enter this list at
	/// most once per attempt.
	/// </summary>
	List<int>pushes = new List<int>();			//プレイヤーの入力値
	List<int>answers = new List<int>(new int[]{2,3,5});	//回答値

	/// <summary>
	///番号ボタンの管理
	/// </summary>
	public void OnBtn (int num) {
		AudioController.Play ("btn");
		if (num != 8) {							//数字であるならば
			btns [num].SetActive (true);		//オブジェクト表示
			btncols [num].enabled = false;		//コライダOFF
			pushes.Add (num);					//入力対象に登録
		} else {								//決定ボタンならば
			btns [num].SetActive (true);		//オブジェクト表示
			btncols [num].enabled = false;		//コライダOFF
			StartCoroutine (IOkBtnAfter());		//回答チェックへ
		}
	}

	IEnumerator IOkBtnAfter(){
		yield return new WaitForSeconds (0.2f);
		btns [8].SetActive (true);
		BtnCheck ();
	}

	/// <summary>
	/// Both reset loops index btns with the bound btncols.Count, so the two lists must match index
	/// for index. Each reset also re-enables the confirm key at index 8.
	/// </summary>
	void BtnCheck(){
		if (pushes.Count == answers.Count) {				//入力数が正解の数と同じならば
			if (MyExtention.ListEqual (pushes, answers)) {	//全て正解ならば
				for (int i = 0; i < btncols.Count; i++) {
					btncols [i].enabled = false;		//コライダをオフ
				}
				//正解後の処理に移動
				mana.TableInputAfter ();
			} else {								//入力ミス
				pushes.Clear ();					
				for (int i = 0; i < btncols.Count; i++) {
					btns [i].SetActive (false);		//数字の表示をリセット
					btncols [i].enabled = true;		//コライダを戻す
				}
				mana.TextShow ("共通セリフ", 2);	//セリフ表示
			}
		} else {									//入力数が足りない
			pushes.Clear ();
			for (int i = 0; i < btncols.Count; i++) {
				btns [i].SetActive (false);			//数字の表示をリセット
				btncols [i].enabled = true;			//コライダを戻す
			}
			mana.TextShow ("共通セリフ", 2);		//セリフ表示
		}
	}
}
