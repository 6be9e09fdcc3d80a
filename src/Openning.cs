/*
 * Plays the opening as six tap-paced scenes, opscene[0] to [5], each with its own entry in btns.
 * Every handler hides its button before acting, and a coroutine shows it again once the timed
 * reveals end, so taps can't overlap an animation. Scene changes fade fadechange forward, swap
 * opscene entries 0.6 s later while covered, and fade back. op03cnt, op04cnt and op05cnt step
 * through the taps within scenes 3 to 5, and the last button stops the "oped" track and loads
 * Stage01.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Openning : MonoBehaviour {

	public List<GameObject> opscene;
	public List<GameObject> op01;
	public List<GameObject> op02;
	public List<GameObject> op03;
	public List<GameObject> op04;
	public List<GameObject> op05;
	public List<GameObject> op06;
	public List<GameObject> beasts;
	public List<GameObject> btns;

	public TweenAlpha fade;
	public TweenAlpha fadechange;

	/// <summary>
	/// Each counts presses of one scene's button; its final value starts the next scene and leaves
	/// that button hidden.
	/// </summary>
	private int op03cnt;
	private int op04cnt;
	private int op05cnt;

	// Use this for initialization
	void Start () {

		fade.PlayForward ();
		AudioController.Play ("oped");
		StartCoroutine (IFadeAfterEvent ());
	}

	/// <summary>
	/// Begins 3.2 s after the fade-in starts, so btns[0] appears at 3.2 + 1 + 1.5 + 1 = 6.7 s.
	/// </summary>
	IEnumerator IFadeAfterEvent()
	{
		//タイトル表示
		yield return new WaitForSeconds (3.2f);
		op01[0].SetActive(true);
		op01[2].SetActive(true);
		yield return new WaitForSeconds (1f);
		op01[1].SetActive(true);
		yield return new WaitForSeconds (1.5f);
		op01[0].GetComponent<TweenAlpha> ().PlayForward ();
		op01[1].GetComponent<TweenAlpha> ().PlayReverse ();
		op01[3].SetActive(true);
		yield return new WaitForSeconds (1f);
		btns[0].SetActive(true);
	}

	public void OnBtn01()
	{
		btns[0].SetActive(false);
		fadechange.PlayForward ();
		StartCoroutine (IOp02 ());
	}

	IEnumerator IOp02()
	{
		//ステージ背景前表示
		yield return new WaitForSeconds (.6f);
		// Swapped 0.6 s after OnBtn01 started fadechange, while the screen is covered; the fade
		// reverses 0.5 s later.
		opscene [0].SetActive (false);
		opscene [1].SetActive (true);
		op02[0].SetActive(true); //山
		op02[1].SetActive(true); //オオクワ
		yield return new WaitForSeconds (.5f);
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		op02[2].GetComponent<TweenRotation> ().PlayForward (); //セリフ
		yield return new WaitForSeconds (1f);
		op02[3].SetActive(true); //雷
		op02[4].SetActive(true); //オオクワ分かれ
		yield return new WaitForSeconds (1f);
		btns[1].SetActive(true);
	}

	public void OnBtn02()
	{
		btns[1].SetActive(false);
		fadechange.PlayForward ();
		StartCoroutine (IOp03 ());
	}

	IEnumerator IOp03()
	{
		yield return new WaitForSeconds (.6f);
		opscene [1].SetActive (false);
		opscene [2].SetActive (true);
		op03[0].SetActive(true); //山
		op03[1].SetActive(true); //オオクワ
		yield return new WaitForSeconds (.5f);
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		btns[2].SetActive(true);
	}

	public void OnBtn03()
	{
		btns[2].SetActive(false);
		op03cnt++;
		// Presses 1 and 2 play a step and show btns[2] again through IOp03_1 or IOp03_2; press 3
		// leaves for IOp04 and the button stays off.
		if (op03cnt == 1) {
			op03[1].GetComponent<TweenAlpha> ().PlayReverse (); //オオクワフェードアウト
			op03[0].GetComponent<TweenPosition> ().PlayForward (); //山移動
			StartCoroutine (IOp03_1 ());
		} else if (op03cnt == 2) {
			op03[3].GetComponent<TweenAlpha> ().PlayReverse (); //指フェードアウト
			StartCoroutine (IOp03_2 ());
		} else if (op03cnt == 3) {
			fadechange.PlayForward ();
			StartCoroutine (IOp04 ());
		}
	}

	IEnumerator IOp03_1()
	{
		yield return new WaitForSeconds (1.2f);
		op03 [2].SetActive (true); //カメ
		op03 [3].SetActive (true); //指
		yield return new WaitForSeconds (1.2f);
		btns [2].SetActive (true);
	}

	IEnumerator IOp03_2()
	{
		yield return new WaitForSeconds (1.2f);
		op03 [2].GetComponent<TweenPosition> ().PlayForward (); //カメ
		op03 [4].SetActive (true); //セリフ
		yield return new WaitForSeconds (1.2f);
		btns [2].SetActive (true);
	}

	IEnumerator IOp04()
	{
		yield return new WaitForSeconds (.6f);
		opscene [2].SetActive (false);
		opscene [3].SetActive (true);
		op04[0].SetActive(true); //背景左
		op04[1].SetActive(true); //ツクツク
		op04[2].SetActive(true); //天才ポーズ
		yield return new WaitForSeconds (.5f);
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		btns[3].SetActive(true);
	}

	public void OnBtn04()
	{
		btns[3].SetActive(false);
		op04cnt++;
		// Scene 4 takes two presses: the first plays IOp04_01, the second fades to IOp05.
		if (op04cnt == 1) {
			op04 [2].GetComponent<TweenAlpha> ().PlayReverse (); //天才フェードアウト
			StartCoroutine (IOp04_01 ());
		} else if (op04cnt == 2) {
			fadechange.PlayForward ();
			StartCoroutine (IOp05 ());
		}
	}

	IEnumerator IOp04_01()
	{
		yield return new WaitForSeconds (1.2f);
		op04 [1].GetComponent<TweenPosition> ().PlayForward (); //ツクツク移動
		op04 [3].SetActive (true); //関連セリフ
		yield return new WaitForSeconds (.5f);
		op04 [4].SetActive (true); //漢字セリフ
		yield return new WaitForSeconds (1.2f);
		btns[3].SetActive(true);
	}

	IEnumerator IOp05()
	{
		yield return new WaitForSeconds (.6f);
		opscene [3].SetActive (false);
		opscene [4].SetActive (true);
		op05[0].SetActive(true); //背景左
		op05[1].SetActive(true); //標的セリフ
		op05[2].SetActive(true); //標的
		op05[3].SetActive(true); //狙い
		yield return new WaitForSeconds (.5f);
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		btns[4].SetActive(true);
	}

	public void OnBtn05()
	{
		btns[4].SetActive(false);
		op05cnt++;
		if (op05cnt == 1) {
			op05 [2].GetComponent<TweenAlpha> ().PlayReverse (); //標的フェードアウト
			op05 [3].GetComponent<TweenAlpha> ().PlayReverse (); //狙いフェードアウト
			op05 [4].SetActive (true); //指
			StartCoroutine (IOp05_01 ());
		} else if (op05cnt == 2) {
			op05 [1].GetComponent<TweenAlpha> ().PlayReverse (); //標的フェードアウト
			op05 [5].GetComponent<TweenAlpha> ().PlayReverse (); //指フェードアウト
			StartCoroutine (IBeastFly ());
		}
	}

	IEnumerator IOp05_01()
	{
		yield return new WaitForSeconds (1.2f);
		op05 [5].SetActive (true); //先端科学セリフ
		yield return new WaitForSeconds (1.2f);
		btns[4].SetActive(true);
	}

	/// <summary>
	/// Reveals beasts[0] to [7] 0.3 s apart, seven gaps or 2.1 s from first to last, then waits 2.2
	/// s before fading.
	/// </summary>
	IEnumerator IBeastFly()
	{
		yield return new WaitForSeconds (1.2f);
		//野生動物の収拾
		beasts[0].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[1].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[2].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[3].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[4].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[5].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[6].SetActive(true);
		yield return new WaitForSeconds (.3f);
		beasts[7].SetActive(true);
		yield return new WaitForSeconds (2.2f);
		//背景変更
		fadechange.PlayForward ();
		yield return new WaitForSeconds (.6f);
		opscene [4].SetActive (false);
		opscene [5].SetActive (true);
		// Unlike the other scene changes, the fade reverses right after the swap with no 0.5 s
		// hold.
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		//背景前表示
		op06[0].SetActive(true);
		yield return new WaitForSeconds (1.2f);
		btns[5].SetActive(true);
	}

	public void OnBtn06()
	{
		btns[5].SetActive(false);
		op06[0].GetComponent<TweenAlpha> ().PlayReverse (); //セリフフェードアウト
		StartCoroutine (IStageMove ());
	}

	IEnumerator IStageMove()
	{
		yield return new WaitForSeconds(1f);
		// Stops "oped" with a 2-second argument and waits 2 s more, so Stage01 loads 3 s after the
		// tap.
		AudioController.Stop ("oped", 2f);
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene ("Stage01");
	}
}
