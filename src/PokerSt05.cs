/*
 * Runs a card-swap puzzle over five cards. OnCard lifts up to two cards at a time. OnOkBtn counts
 * one round and starts a coroutine for each lifted card; the coroutine runs the five per-card
 * tables, which pick each chosen card's new value from its current value and the round number.
 * After the third round, CardCheck compares the values with the answer and reports a win or a loss
 * to mana. CardRe then restores the displayed cards and the round counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PokerSt05 : MonoBehaviour {
	public Manager05 mana;

	/// <summary>
	/// List order sets each card's index, and choices, cardnums and the five CardXXChange methods
	/// all use that index. Awake caches components in this same order.
	/// </summary>
	public List<GameObject> cards;			//トランプオブジェクト
	public GameObject okbtn;				//決定ボタンオブジェクト

	List<Collider>cardcols = new List<Collider>();		//カードコライダ
	List<SpriteController>marks = new List<SpriteController>();	//カード内画像数値
	List<TweenAlpha>carduse = new List<TweenAlpha>();	//カードの半透明汎用
	List<TweenPosition>cardmove = new List<TweenPosition>();	//カードの選択移動汎用

	/// <summary>
	/// Holds the value each card currently shows. Every table only assigns values from 0 to 7, so
	/// the default branches never match. CardCheck and CardRe bring back this starting set.
	/// </summary>
	List<int>cardnums = new List<int>(new int[]{6,1,4,0,7});	//想定カードのリスト
	/// <summary>
	/// One winning path from 6,1,4,0,7 works like this. Round 1 changes cards 0 and 2 (6→5, 4→2).
	/// Round 2 changes cards 3 and 4 (0→3, 7→2). Round 3 changes cards 0 and 4 (5→0, 2→4). That
	/// gives 0,1,2,3,4, and card 1 is never touched.
	/// </summary>
	List<int>answernums = new List<int>(new int[]{0,1,2,3,4});	//正解カードのリスト

	/// <summary>
	/// True while a card is lifted. OnCard sets it, and each CardXXChange clears it once that card
	/// has been swapped.
	/// </summary>
	List<bool>choices = new List<bool>(new bool[]{false,false,false,false,false});	//選んだカード

	/// <summary>
	/// Counts confirmed rounds. It picks the branch in the tables for cards 0, 2, 3 and 4, triggers
	/// CardCheck when it equals 3, and is set back to 0 only by CardRe.
	/// </summary>
	int changecnt = 0;			//変更回数
	/// <summary>
	/// Limits lifted cards to two. ICardChange sets it to 0 once the swaps are done.
	/// </summary>
	int upcnt = 0;				//持ち上げ回数
	/// <summary>
	/// Once set, later CardCheck calls do nothing, so mana.PokerWin is called once even if two
	/// coroutines reach the check.
	/// </summary>
	bool isclear = false;		//クリアフラグ


	/// <summary>
	/// Every card needs a Collider, SpriteController, TweenAlpha and TweenPosition, because later
	/// code indexes these lists directly.
	/// </summary>
	void Awake(){
		for (int i = 0; i < cards.Count; i++) {
			cardcols.Add (cards [i].GetComponent<Collider> ());
			marks.Add (cards[i].GetComponent<SpriteController>());
			carduse.Add (cards [i].GetComponent<TweenAlpha>());
			cardmove.Add (cards [i].GetComponent<TweenPosition>());
		}
	}

	/// <summary>
	/// Raises the card event.
	/// </summary>
	/// <param name="num">Number.</param>
	public void OnCard(int num){
		if (!choices [num]) {						//選択前ならば
			if (upcnt < 2) {						//選択数が2個未満ならば
				upcnt++;							//持ち上げ数増加
				choices [num] = true;				//選択
				cardmove [num].PlayForward ();		//2個まで移動
			}
		} else {									//選択後ならば
			upcnt--;								//持ち上げ数減少
			choices [num] = false;					//選択解除
			cardmove [num].PlayReverse ();			//移動解除
		}

		//カードが選択されていたら決定ボタンを表示
		for (int i = 0; i < choices.Count; i++) {
			if (!choices [i]) {
				okbtn.SetActive (false);
			} else {
				okbtn.SetActive (true);
				break;
			}
		}
	}

	/// <summary>
	/// Raises the ok button event.
	/// </summary>
	public void OnOkBtn(){
		AudioController.Play ("pera");
		okbtn.SetActive (false);
		changecnt++;
		for (int i = 0; i < cards.Count; i++) {
			if (choices [i]) {
				carduse [i].PlayForward ();			//交換するカードを半透明に
				StartCoroutine (ICardChange (i));	//カード情報を更新
			}
		}
	}

	/// <summary>
	/// IEnumerator(coroutine)
	/// カード変更
	/// </summary>
	IEnumerator ICardChange(int num){
		mana.up_screen.blocker.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		cardmove [num].PlayReverse ();		//カードの移動を解除
		Card00Change ();		//0番目のカードを規定の通りに変更
		Card01Change ();		//1番目のカードを規定の通りに変更
		Card02Change ();		//2番目のカードを規定の通りに変更
		Card03Change ();		//3番目のカードを規定の通りに変更
		Card04Change ();		//4番目のカードを規定の通りに変更
		yield return new WaitForSeconds (0.5f);
		carduse [num].PlayReverse ();		//カードの半透明を解除
		upcnt = 0;							//持ち上げ個数をリセット
		// With two cards chosen, both coroutines reach this check in round 3.
		if (changecnt == 3) {				//3回の変更を行った時に回答の正否を確認
			CardCheck ();
		}
		yield return new WaitForSeconds (0.5f);
		mana.up_screen.blocker.SetActive (false);
	}

	/// <summary>
	/// 0番目カードの変更
	/// </summary>
	void Card00Change(){
		if (choices [0]) {
			switch (cardnums [0]) {
			case 0:
				if (changecnt == 1) {
					marks [0].ChangeNum (3);
					cardnums [0] = 3;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			case 1:
				if (changecnt == 1) {
					marks [0].ChangeNum (4);
					cardnums [0] = 4;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			case 2:
				if (changecnt == 1) {
					marks [0].ChangeNum (6);
					cardnums [0] = 6;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			case 3:
				if (changecnt == 1) {
					marks [0].ChangeNum (2);
					cardnums [0] = 2;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			case 4:
				if (changecnt == 1) {
					marks [0].ChangeNum (7);
					cardnums [0] = 7;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			case 5:
				if (changecnt == 1) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (0);
					cardnums [0] = 0;
					choices [0] = false;
				}	
				break;
			case 6:
				if (changecnt == 1) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (2);
					cardnums [0] = 2;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			case 7:
				if (changecnt == 1) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				} else if (changecnt == 2) {
					marks [0].ChangeNum (5);
					cardnums [0] = 5;
					choices [0] = false;
				}	else if (changecnt == 3) {
					marks [0].ChangeNum (1);
					cardnums [0] = 1;
					choices [0] = false;
				}	
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// 1番目カードの変更
	/// </summary>
	void Card01Change(){
		if (choices [1]) {
			switch (cardnums [1]) {
			case 0:
				marks [1].ChangeNum (2);
				cardnums [1] = 2;
				choices [1] = false;
				break;
			case 1:
				marks [1].ChangeNum (7);
				cardnums [1] = 7;
				choices [1] = false;
				break;
			case 2:
				marks [1].ChangeNum (4);
				cardnums [1] = 4;
				choices [1] = false;
				break;
			case 3:
				marks [1].ChangeNum (5);
				cardnums [1] = 5;
				choices [1] = false;
				break;
			case 4:
				marks [1].ChangeNum (0);
				cardnums [1] = 0;
				choices [1] = false;
				break;
			case 5:
				marks [1].ChangeNum (3);
				cardnums [1] = 3;
				choices [1] = false;
				break;
			case 6:
				marks [1].ChangeNum (2);
				cardnums [1] = 2;
				choices [1] = false;
				break;
			case 7:
				marks [1].ChangeNum (6);
				cardnums [1] = 6;
				choices [1] = false;
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// 2番目カードの変更
	/// </summary>
	void Card02Change(){
		if (choices [2]) {
			switch (cardnums [2]) {
			case 0:
				if (changecnt == 1) {
					marks [2].ChangeNum (4);
					cardnums [2] = 4;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 1:
				if (changecnt == 1) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 2:
				if (changecnt == 1) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 3:
				if (changecnt == 1) {
					marks [2].ChangeNum (6);
					cardnums [2] = 6;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 4:
				if (changecnt == 1) {
					marks [2].ChangeNum (2);
					cardnums [2] = 2;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 5:
				if (changecnt == 1) {
					marks [2].ChangeNum (5);
					cardnums [2] = 5;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 6:
				if (changecnt == 1) {
					marks [2].ChangeNum (1);
					cardnums [2] = 1;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			case 7:
				if (changecnt == 1) {
					marks [2].ChangeNum (3);
					cardnums [2] = 3;
					choices [2] = false;
				} else if (changecnt == 2) {
					marks [2].ChangeNum (0);
					cardnums [2] = 0;
					choices [2] = false;
				}	else if (changecnt == 3) {
					marks [2].ChangeNum (7);
					cardnums [2] = 7;
					choices [2] = false;
				}	
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// 3番目カードの変更
	/// </summary>
	void Card03Change(){
		if (choices [3]) {
			switch (cardnums [3]) {
			case 0:
				if (changecnt == 1) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (3);
					cardnums [3] = 3;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 1:
				if (changecnt == 1) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 2:
				if (changecnt == 1) {
					marks [3].ChangeNum (0);
					cardnums [3] = 0;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 3:
				if (changecnt == 1) {
					marks [3].ChangeNum (4);
					cardnums [3] = 4;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 4:
				if (changecnt == 1) {
					marks [3].ChangeNum (6);
					cardnums [3] = 6;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 5:
				if (changecnt == 1) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 6:
				if (changecnt == 1) {
					marks [3].ChangeNum (7);
					cardnums [3] = 7;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			case 7:
				if (changecnt == 1) {
					marks [3].ChangeNum (4);
					cardnums [3] = 4;
					choices [3] = false;
				} else if (changecnt == 2) {
					marks [3].ChangeNum (5);
					cardnums [3] = 5;
					choices [3] = false;
				}	else if (changecnt == 3) {
					marks [3].ChangeNum (2);
					cardnums [3] = 2;
					choices [3] = false;
				}	
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// 4番目カードの変更
	/// </summary>
	void Card04Change(){
		if (choices [4]) {
			switch (cardnums [4]) {
			case 0:
				if (changecnt == 1) {
					marks [4].ChangeNum (7);
					cardnums [4] = 7;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	
				break;
			case 1:
				if (changecnt == 1) {
					marks [4].ChangeNum (6);
					cardnums [4] = 6;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	
				break;
			case 2:
				if (changecnt == 1) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (5);
					cardnums [4] = 5;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (4);
					cardnums [4] = 4;
					choices [4] = false;
				}	
				break;
			case 3:
				if (changecnt == 1) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	
				break;
			case 4:
				if (changecnt == 1) {
					marks [4].ChangeNum (3);
					cardnums [4] = 3;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	
				break;
			case 5:
				if (changecnt == 1) {
					marks [4].ChangeNum (5);
					cardnums [4] = 5;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	
				break;
			case 6:
				if (changecnt == 1) {
					marks [4].ChangeNum (0);
					cardnums [4] = 0;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (1);
					cardnums [4] = 1;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	
				break;
			case 7:
				if (changecnt == 1) {
					marks [4].ChangeNum (6);
					cardnums [4] = 6;
					choices [4] = false;
				} else if (changecnt == 2) {
					marks [4].ChangeNum (2);
					cardnums [4] = 2;
					choices [4] = false;
				}	else if (changecnt == 3) {
					marks [4].ChangeNum (0);
					cardnums [4] = 0;
					choices [4] = false;
				}	
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// カードの正否確認
	/// </summary>
	void CardCheck(){
		if (!isclear) {
			if (MyExtention.ListEqual (cardnums, answernums)) {
				isclear = true;
				mana.PokerWin ();
			} else {
				cardnums [0] = 6;
				cardnums [1] = 1;
				cardnums [2] = 4;
				cardnums [3] = 0;
				cardnums [4] = 7;
				mana.PokerLose ();
			}
		}
	}

	/// <summary>
	/// Redraws the starting values and sets changecnt to 0. Without this call, changecnt would pass
	/// 3 and CardCheck would not run again.
	/// </summary>
	public void CardRe(){
		marks [0].ChangeNum (6);
		marks [1].ChangeNum (1);
		marks [2].ChangeNum (4);
		marks [3].ChangeNum (0);
		marks [4].ChangeNum (7);
		changecnt = 0;
	}
}
