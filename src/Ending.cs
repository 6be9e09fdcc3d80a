/*
 * Drives the ending as a tap-paced slideshow: Start fades in and plays the "oped" track, and each
 * coroutine reveals objects on fixed timers before showing one of btns again. Each OnBtn handler
 * hides its button first, so a step's animation can't be skipped or run twice, then advances a
 * counter that picks the next step. edscene[0] to [3] are swapped under fadechange or faderesult
 * in the order OnBtn01, IEd02, OnBtn02, IEd03, OnBtn03, result screen. From the result screen,
 * OnHome returns to the Title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ending : MonoBehaviour
{
	public List<GameObject> edscene;
	public List<GameObject> ed01;
	public List<GameObject> ed01txt;
	public List<GameObject> ed02;
	public List<GameObject> ed02txt;
	public List<GameObject> ed03;
	public List<GameObject> ed03txt;
	public GameObject resultblock;
	public GameObject resultback;
	public List<GameObject> btns;

	public TweenAlpha fade;
	public TweenAlpha fadechange;
	public TweenAlpha faderesult;

	/// <summary>
	/// Count presses of btns[0] and btns[1]; each value selects the step the next press plays.
	/// </summary>
	private int ed01cnt;
	private int ed02cnt;
	private string line_url;

	// Use this for initialization
	void Start()
	{
		line_url = @"https://friends.example/line";

		fade.PlayForward ();
		AudioController.Play ("oped");
		StartCoroutine (IFadeAfterEvent ());
	}

	/// <summary>
	/// Starts 3.2 s after the fade-in begins, so the first button appears at 3.2 + 1 + 1.5 + 1.2 =
	/// 6.9 s.
	/// </summary>
	IEnumerator IFadeAfterEvent()
	{
		//タイトル
		yield return new WaitForSeconds (3.2f);
		ed01[0].SetActive(true);
		ed01[1].SetActive(true);
		ed01txt[0].SetActive (true);
		yield return new WaitForSeconds (1f);
		ed01[2].SetActive(true);
		yield return new WaitForSeconds (1.5f);
		ed01[0].GetComponent<TweenAlpha> ().PlayForward ();
		ed01[2].GetComponent<TweenAlpha> ().PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		btns[0].SetActive(true);
	}

	public void OnBtn01()
	{
		btns[0].SetActive (false);
		// Values 1 and 2 play a step and bring btns[0] back; value 3 starts the scene change and
		// never shows that button again.
		ed01cnt++;
		if (ed01cnt == 1) {
			ed01txt[0].GetComponent<TweenAlpha> ().PlayReverse ();
			StartCoroutine (IEd01_1 ());
		} else if (ed01cnt == 2) {
			//ランナー移動同時にセリフ切替
			ed01txt[1].GetComponent<TweenAlpha> ().PlayReverse ();
			ed01[3].SetActive(false);
			ed01[4].SetActive(true);
			StartCoroutine (IEd01_2 ());
		} else if (ed01cnt == 3) {
			//次のシーンへ
			fadechange.PlayForward ();
			StartCoroutine (IEd02 ());
		}
	}

	IEnumerator IEd01_1()
	{
		yield return new WaitForSeconds (1.2f);
		ed01txt[1].SetActive(true);
		yield return new WaitForSeconds (1.2f);
		btns[0].SetActive(true);
	}

	IEnumerator IEd01_2()
	{
		yield return new WaitForSeconds (1f);
		ed01[4].GetComponent<TweenAlpha> ().PlayForward ();
		ed01[5].SetActive(true);
		yield return new WaitForSeconds (.6f);
		ed01txt[2].SetActive(true);
		yield return new WaitForSeconds (1.2f);
		btns[0].SetActive(true);
	}

	IEnumerator IEd02()
	{
		//次のシーンへ
		yield return new WaitForSeconds (.6f);
		// Swapped 0.6 s after fadechange started, while the screen is covered; the fade reverses
		// 0.5 s later to reveal the new scene.
		edscene [0].SetActive (false);
		edscene [1].SetActive (true);
		yield return new WaitForSeconds (.5f);
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		ed02txt[0].SetActive (true);
		yield return new WaitForSeconds (1.2f);
		btns[1].SetActive(true);
	}

	public void OnBtn02()
	{
		btns[1].SetActive (false);
		// Fades out the line shown for the current count before incrementing; IEd02_1 then shows
		// ed02txt at the new count.
		ed02txt[ed02cnt].GetComponent<TweenAlpha> ().PlayReverse ();
		ed02cnt++;

		if(ed02cnt == 16)
		{
			fadechange.PlayForward ();
			StartCoroutine (IEd03 ());
		}
		else
		{
			StartCoroutine (IEd02_1 ());
		}
	}

	IEnumerator IEd02_1()
	{
		yield return new WaitForSeconds (1.2f);
		if(ed02cnt == 1)
		{
			ed02[0].GetComponent<TweenAlpha> ().PlayForward ();
			ed02[1].GetComponent<TweenAlpha> ().PlayForward ();
			ed02[2].SetActive (true);
		}
		else if(ed02cnt == 11)
		{
			ed02[2].GetComponent<TweenAlpha> ().PlayReverse ();
		}
		ed02txt[ed02cnt].SetActive (true);

		yield return new WaitForSeconds (1.2f);
		btns[1].SetActive(true);
	}

	IEnumerator IEd03()
	{
		yield return new WaitForSeconds (.6f);
		edscene [1].SetActive (false);
		edscene [2].SetActive (true);
		yield return new WaitForSeconds (.5f);
		fadechange.PlayReverse ();
		yield return new WaitForSeconds (1.2f);
		ed03 [0].GetComponent<TweenPosition> ().PlayForward ();
		ed03 [2].GetComponent<TweenRotation> ().PlayForward ();
		yield return new WaitForSeconds (2f);
		ed03 [1].SetActive (true);
		ed03txt[0].SetActive (true);
		yield return new WaitForSeconds (1.2f);
		btns[2].SetActive(true);
	}

	public void OnBtn03()
	{
		btns [2].SetActive(false);
		faderesult.PlayForward ();
		StartCoroutine (IResultFade ());
	}

	IEnumerator IResultFade()
	{
		// Waits 2.2 s after OnBtn03 starts faderesult before edscene[2] gives way to edscene[3].
		yield return new WaitForSeconds (2.2f);
		edscene [2].SetActive (false);
		edscene [3].SetActive (true);
		resultback.SetActive (true);
		resultblock.SetActive (true);
		yield return new WaitForSeconds (.5f);
		faderesult.PlayReverse ();
		yield return new WaitForSeconds (2.2f);
		// resultblock stays active from the swap until 2.2 s after the reverse fade starts.
		resultblock.SetActive (false);
	}

	public void OnLineFriends()
	{
		Application.OpenURL (line_url);
	}

	public void OnHome()
	{
		AudioController.Play ("pera");
		resultblock.SetActive(true);
		fade.GetComponent<TweenAlpha> ().PlayReverse ();
		StartCoroutine (IGoHome ());
	}

	IEnumerator IGoHome()
	{
		yield return new WaitForSeconds(1f);
		// Stops "oped" with a 2-second argument and waits 2 s more, so Title loads 3 s after
		// OnHome.
		AudioController.Stop ("oped", 2f);
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene ("Title");

	}
}
