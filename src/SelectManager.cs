/*
 * Builds the stage-select screen from saved progress and loads the chosen scene after a sound and
 * a fade-out. Init reads PlayerPrefs keys named "ClearStage" plus a number, and stage 0 is always
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectManager : MonoBehaviour
{
	public UI_Fade fade;
	public GameObject[] grays;
	public GameObject[] stages;
	public GameObject[] clears;
	public GameObject[] clearbeast;
	public Collider2D[] stagecols;

	bool btn_limiter;

	// Use this for initialization
	void Awake ()
	{
		fade.Init ();
		fade.i_fade.color = Color.black;
	}

	void Start ()
	{
		Init ();

		if(AdInterstitial.Instance != null)
		{
			AdInterstitial.Instance.StageSelectAdShow();
		}

		fade.Init ();
	}

	private void Init()
	{
		// A key for stage i opens index i, so clearing stage 1 unlocks stages[1]; indices 1 to 7
		// are checked.
		for(int i=1; i<8; ++i)
		{
			if(PlayerPrefs.HasKey("ClearStage"+i))
			{
				stagecols[i].enabled = true;
				grays [i].SetActive (false);
				stages [i].SetActive (true);
			}
		}
		stagecols [0].enabled = true;
		grays [0].SetActive (false);
		stages [0].SetActive (true);

		// Marks clears and clearbeast at i for ClearStage(i+1), covering ClearStage1 to
		// ClearStage9, so these arrays need nine entries.
		for (int i = 0; i < 9; i++) {
			if (PlayerPrefs.HasKey ("ClearStage" + (i + 1))) {
				clears [i].SetActive (true);
				clearbeast [i].SetActive (true);
			}
		}

		AudioController.Play ("orgel");
	}

	public void OnHomeBtn()
	{
		// ButtonLimiter sets btn_limiter before its first yield, so taps arriving before its 0.01
		// s wait ends are ignored.
		if (!btn_limiter) {
			StartCoroutine (
				SceneMove ("Title"));
			StartCoroutine (
				ButtonLimiter (.01f));
		}
	}

	public void OnStageBtn (GameObject obj)
	{
		if (!btn_limiter) {
			// The button's GameObject name is used as the scene name, so it must contain "Stage"
			// to load.
			StartCoroutine (
				SceneMove (obj.name));
			StartCoroutine (
				ButtonLimiter (.01f));
		}
	}

	public void OnTestStageMove ()
	{
		if (!btn_limiter) {
			StartCoroutine (
				SceneMove ("Stage02"));
			StartCoroutine (
				ButtonLimiter (.01f));
		}
	}

	public IEnumerator SceneMove (string scene_name)
	{
		AudioObject audio = AudioController.Play ("get");
		// The fade lasts as long as the "get" clip; a name that neither contains "Stage" nor
		// equals "Title" fades out but loads nothing.
		yield return StartCoroutine (fade.FadeOut (audio.clipLength));
		if (scene_name.Contains ("Stage")) {
			SceneManager.LoadScene (scene_name);
		} else if (scene_name == "Title") {
			SceneManager.LoadScene ("Title");
		}
	}

	IEnumerator ButtonLimiter (float wait_time = .01f)
	{
		btn_limiter = true;
		yield return new WaitForSeconds (wait_time);
		btn_limiter = false;
	}
}
