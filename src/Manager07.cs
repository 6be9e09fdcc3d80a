/*
 * Runs one puzzle stage as a chain of flag-gated steps. The player writes on a desk paper with the
 * pen to change the lockers and the ice, enters a flower name to reveal the mirror, then uses the
 * snow globe switch to turn the mirror to ice and back. Private flags and two counters carry
 * progress between the UI callbacks. Each timed sequence runs as a coroutine that hides tool
 * buttons and raises blockers, then restores them at its end. Clearing needs this order: get the
 * mirror, switch on, use the ice mirror, switch off, then press back twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager07 : GameManager
{
	/// <summary>
	/// backcard is hidden when the card is taken. backmirror and beastout are shown only in the
	/// warm sequence when isbeastin is set, and beastout is hidden again on the next back press.
	/// </summary>
	public GameObject backcard;
	public GameObject backmirror;
	public GameObject beastout;
	//*------ Item ------*
	public GameObject itempen;
	//*------ Upscreen ------*
	public GameObject up_itempen;
	public GameObject up_itemmirror;
	public GameObject up_itemcard;
	public GameObject up_mirrorbeast;
	public GameObject up_cardback;
	public GameObject up_mirroruse;
	public GameObject up_snowmark;
	public GameObject up_snowmeter;
	public GameObject up_warmmeter;
	public GameObject papercol;

	/// <summary>
	/// IBeastMirrorIn plays both forward together, then reverses mirrorbeast one second later.
	/// </summary>
	public TweenAlpha sleepbeast;
	public TweenAlpha mirrorbeast;

	//*------ Input ------*
	public GameObject uidicinput;
	public GameObject uiflowerinput;

	/// <summary>
	/// Each set of four runs as a chain: 01 and 02 play, 02 reverses, 03 plays, then 03 reverses as
	/// 04 plays. BackBtnAction rewinds locker04 and ice04.
	/// </summary>
	public TweenAlpha locker01;
	public TweenAlpha locker02;
	public TweenAlpha locker03;
	public TweenAlpha locker04;
	public TweenAlpha ice01;
	public TweenAlpha ice02;
	public TweenAlpha ice03;
	public TweenAlpha ice04;

	public TweenScale flowermouse;

	public GameObject snowon;
	public GameObject snowoff;
	public GameObject globesnow01;
	public GameObject globesnow02;
	public GameObject globelight;

	public GameObject scr_snow;

	public Animator pencase;

	/// <summary>
	/// These always run in opposite directions. The cold sequence plays warmice forward and icewarm
	/// in reverse, and the warm sequence does the opposite.
	/// </summary>
	public TweenAlpha warmice;
	public TweenAlpha icewarm;

	/// <summary>
	/// LockerInputOk moves flowercnt from 0 to 1. The back-button grant fires only at exactly 1 and
	/// moves it to 2, so that path cannot grant twice.
	/// </summary>
	private int flowercnt = 0;
	/// <summary>
	/// The warm sequence with the beast in moves clearcnt from 0 to 1. The next back press moves it
	/// to 2, and the press after that starts StageClear.
	/// </summary>
	private int clearcnt = 0;

	private bool issnowswitch = false;
	private bool ismirrorget = false;
	private bool isbeastin = false;
	private bool ismirrorice = false;

	private bool islibrarymove = false;
	private bool islockerflower = false;
	private bool isdictext = false;
	private bool isflowerok = false;
	private bool isstart = false;
	private bool isflowerinput = false;

	protected override IEnumerator Start()
	{
		// Stopped before base setup so the snow particles stay off until the globe switch turns
		// them on.
		scr_snow.GetComponent<ParticleSystem>().Stop();

		// Waits for the base Start coroutine to finish before enabling the action and move tools.
		yield return StartCoroutine(base.Start());

		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);

		yield return new WaitForSeconds(0.01f);
		UiBookShow();

		AudioController.PlayMusic("bgm");
	}

	public override void MgicCloseEvent( )
	{
		base.MgicCloseEvent();

		// isstart limits the opening text to the first time the magic closes.
		if (!isstart)
		{
			isstart = true;
			UpscreenShow("Up_Text", "upscreen");
			TextShow("ステージ07セリフ", 0);
		}
	}

	protected override void StageUpdate()
	{

	}


	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);

		string gimmicname = string.Empty;
		string gimmic2Dname = string.Empty;

		if (obj3d != null)
		{
			gimmicname = obj3d.name;
		}
		if (obj2d != null)
		{
			gimmic2Dname = obj2d.name;
		}
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
		// Screen 5 starts a one-time sequence. It hides the book button and the top and move tools
		// and raises both blockers until ILibraryMove restores them.
		if (screen_num == 5 &&
			!islibrarymove)
		{
			islibrarymove = true;
			ui.magic.bookbtn.SetActive(false);
			ui.tool.top.obj.SetActive(false);
			ui.tool.move.obj.SetActive(false);
			screen.blocker.SetActive(true);
			up_screen.blocker.SetActive(true);

			StartCoroutine(ILibraryMove());
		}
	}

	IEnumerator ILibraryMove()
	{
		// The timeline is 0.3 s, then 1 s, then the pencase "move" animation, then 2 s before
		// controls return and text 5 shows, about 3.3 s in all.
		yield return new WaitForSeconds(0.3f);
		screen.blocker.SetActive(true);
		yield return new WaitForSeconds(1);
		pencase.Play("move");
		yield return new WaitForSeconds(2);
		ui.tool.top.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		screen.blocker.SetActive(false);
		up_screen.blocker.SetActive(false);
		UpscreenShow("Up_Text", "upscreen");
		TextShow("ステージ07セリフ", 5);
	}

	public override void TapBtnAction(string text_gimmic = "")
	{
		base.TapBtnAction(text_gimmic);
	}
	//戻りボタン
	public override void BackBtnAction()
	{
		base.BackBtnAction();
		// Grants the mirror on back only after a correct flower entry, with no upscreen open, and
		// while flowercnt is exactly 1.
		if (isflowerinput &&
			!ismirrorget &&
			up_screen.now_up == string.Empty &&
			flowercnt == 1)
		{
			flowercnt += 1;
			GetMirror();
		}

		// Leaving any view whose name lacks both "item_" and "Up_DeskPaper" rewinds the last
		// locker and ice tweens to their start.
		if (!up_screen.now_up.Contains("item_") &&
			!up_screen.now_up.Contains("Up_DeskPaper"))
		{
			locker04.ResetToBeginning();
			ice04.ResetToBeginning();
		}

		if (clearcnt == 1)
		{
			clearcnt += 1;
			beastout.SetActive(false);
			UpscreenShow("Up_Text", "upscreen");
			TextShow("ステージ07セリフ", 37);
		}
		else if(clearcnt == 2)
		{
			StartCoroutine(StageClear());
		}
	}

	void GetMirror()
	{
		// Once ismirrorget is set, every other grant path in BackBtnAction, InputLockerFlower and
		// OnUpLockerStand is skipped.
		ismirrorget = true;
		ItemGet("item_mirror", true);
		up_itemmirror.SetActive(false);
		UpscreenShow("item_mirror", "upscreen");
		TextShow("获得道具时St07", 4);
	}

	public void OnItemPen()
	{
		ItemGet("item_pen", true);
		itempen.SetActive(false);
		up_itempen.SetActive(false);
		UpscreenShow("item_pen", "upscreen");
		TextShow("获得道具时St07", 0);
	}

	public void OnUpItemPen()
	{
		TextShow("ステージ07セリフ", 8);
	}

	public void OnBookBack()
	{
		UpscreenShow("Up_BookDownShelf", "upscreen", true);
	}

	public void OnItemCard()
	{
		ItemGet("item_card_mark", true);
		backcard.SetActive(false);
		up_itemcard.SetActive(false);
		UpscreenShow("item_card_mark", "upscreen");
		TextShow("获得道具时St07", 2);
	}

	public void OnUpItemCard()
	{
		AudioController.Play("pera");
		// Each tap flips the card back between shown and hidden.
		up_cardback.SetActive(!(up_cardback.activeSelf));
	}

	public void OnLibraryDeskPaper()
	{
		// Opening the paper clears isdictext and hides papercol. A successful written word shows
		// papercol again and sets isdictext after its animation.
		isdictext = false;
		papercol.SetActive(false);
		UpscreenShow("Up_DeskPaper", "upscreen", true);
	}

	public void OnUpLibraryPaper()
	{
		//ペンを使用すると、入力画面
		if (item.item_state.Contains("item_pen_u"))
		{
			up_screen.blocker.SetActive(true);
			uidicinput.SetActive(true);
		}
	}

	/// <summary>
	/// Writes the locker word. It closes the input, hides the tools and starts the chain from a
	/// rewound locker01. ILockerDic then sets islockerflower, which InputLockerFlower needs before
	/// it opens the flower entry.
	/// </summary>
	public void DictionaryLockerFlower()
	{
		AudioController.Play("writing");
		ui.tool.top.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		up_screen.blocker.SetActive(true);
		papercol.SetActive(true);
		uidicinput.SetActive(false);
		locker01.ResetToBeginning();
		locker01.gameObject.SetActive(true);

		StartCoroutine(ILockerDic());
	}

	IEnumerator ILockerDic()
	{
		// The steps take 0.5 + 4 × 0.6 = 2.9 s before the controls return.
		yield return new WaitForSeconds(0.5f);
		locker01.PlayForward();
		locker02.PlayForward();
		yield return new WaitForSeconds(0.6f);
		locker02.PlayReverse();
		yield return new WaitForSeconds(0.6f);
		locker03.PlayForward();
		yield return new WaitForSeconds(0.6f);
		locker03.PlayReverse();
		locker04.PlayForward();
		yield return new WaitForSeconds(0.6f);
		isdictext = true;
		islockerflower = true;
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);
		TextShow("ステージ07セリフ", 14);
	}

	/// <summary>
	/// Runs the same chain as DictionaryLockerFlower with the ice tweens, but it sets no locker
	/// flag, so it does not unlock the flower entry.
	/// </summary>
	public void DictionaryIceMirror()
	{
		AudioController.Play("writing");
		ui.tool.top.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		up_screen.blocker.SetActive(true);
		papercol.SetActive(true);
		uidicinput.SetActive(false);
		ice01.ResetToBeginning();
		ice01.gameObject.SetActive(true);

		StartCoroutine(IIceDic());
	}

	IEnumerator IIceDic()
	{
		yield return new WaitForSeconds(0.5f);
		ice01.PlayForward();
		ice02.PlayForward();
		yield return new WaitForSeconds(0.6f);
		ice02.PlayReverse();
		yield return new WaitForSeconds(0.6f);
		ice03.PlayForward();
		yield return new WaitForSeconds(0.6f);
		ice03.PlayReverse();
		ice04.PlayForward();
		yield return new WaitForSeconds(0.6f);
		isdictext = true;
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);
		TextShow("ステージ07セリフ", 18);
	}

	public void DictionaryMiss()
	{
		// A wrong word only closes the input and shows text 12. No state changes.
		up_screen.blocker.SetActive(false);
		uidicinput.SetActive(false);
		TextShow("ステージ07セリフ", 12);
	}

	public void InputLockerFlower()
	{
		//鏡を取っていない、花を入力する
		if (islockerflower && !ismirrorget && !isflowerinput)
		{
			up_screen.blocker.SetActive(true);
			uiflowerinput.SetActive(true);
		}
		//鏡を取っていない、花を入力済み
		else if ( isflowerinput && !ismirrorget)
		{
			flowercnt += 1;
			GetMirror();
		}
		else
		{
			TextShow("ステージ07セリフ", 45);
		}
	}

	public void LockerInputOk()
	{
		// Reached only while isflowerinput is false, so flowercnt is still 0 here and becomes 1.
		isflowerinput = true;
		up_screen.blocker.SetActive(true);
		uiflowerinput.SetActive(false);
		//*------ 鏡見つける ------*
		up_itemmirror.SetActive(true);
		flowercnt += 1;
		TextShow("ステージ07セリフ", 27);
	}

	public void LockerInputNG()
	{
		up_screen.blocker.SetActive(true);
		uiflowerinput.SetActive(false);
		TextShow("ステージ07セリフ", 25);
	}

	public void OnUpLockerStand()
	{
		// After the flower entry, the stand grants the mirror. Otherwise it opens the flower-name
		// view with hint text 22.
		if ( isflowerinput && !ismirrorget )
		{
			flowercnt += 1;
			GetMirror();
		}
		else
		{
			UpscreenShow("Up_LockerFlowerName", "upscreen", true);
			TextShow("ステージ07セリフ", 22);
		}
	}

	public void OnUpSnowGlobeSwitch()
	{
		// The switch works only once the mirror is held. Each press alternates issnowswitch and
		// starts either the cold or the warm mirror sequence.
		if (ismirrorget)
		{
			//スイッチを入れる
			if (!issnowswitch)
			{
				AudioController.Play("btn");
				issnowswitch = true;
				up_snowmark.SetActive(true);
				up_snowmeter.SetActive(true);
				up_warmmeter.SetActive(false);
				snowoff.SetActive(false);
				snowon.SetActive(true);
				globelight.SetActive(true);
				globesnow01.SetActive(true);
				globesnow02.SetActive(true);
				// The object is activated before Play so the particle system can run.
				scr_snow.SetActive(true);
				scr_snow.GetComponent<ParticleSystem>().Play();
				ui.tool.top.obj.SetActive(false);
				ui.tool.action.obj.SetActive(false);
				up_screen.blocker.SetActive(true);
				StartCoroutine(IMirrorCold());
			}
			else
			{
				AudioController.Play("btn");
				issnowswitch = false;
				up_snowmark.SetActive(false);
				up_snowmeter.SetActive(false);
				up_warmmeter.SetActive(true);
				snowoff.SetActive(true);
				snowon.SetActive(false);
				globelight.SetActive(false);
				globesnow01.SetActive(false);
				globesnow02.SetActive(false);
				scr_snow.GetComponent<ParticleSystem>().Stop();
				ui.tool.top.obj.SetActive(false);
				ui.tool.action.obj.SetActive(false);
				up_screen.blocker.SetActive(true);
				StartCoroutine(IMirrorWarm());
			}
		}
		else
		{
			TextShow("ステージ07セリフ", 31);
		}
	}

	IEnumerator IMirrorCold()
	{
		// The cold timeline is 0.8 s, 0.5 s, 0.2 s and 1.2 s, about 2.7 s. The normal mirror is
		// then used up and replaced by the ice mirror.
		yield return new WaitForSeconds(0.8f);
		UpscreenClose(true);
		ui.magic.bookbtn.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		UpscreenShow("item_mirror", "upscreen", true);
		ui.tool.action.obj.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		warmice.PlayForward();
		icewarm.PlayReverse();
		yield return new WaitForSeconds(1.2f);
		ItemUse("item_mirror");
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);
		IceChange();
	}

	void IceChange()
	{
		ItemGet("item_mirror_ice", true);
		UpscreenClose(true);
		UpscreenShow("item_mirror_ice", "upscreen");
		TextShow("获得道具时St07", 6);
	}

	IEnumerator IMirrorWarm()
	{
		yield return new WaitForSeconds(0.8f);
		UpscreenClose(true);
		ui.magic.bookbtn.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		UpscreenShow("item_mirror_ice", "upscreen", true);
		ui.tool.action.obj.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		warmice.PlayReverse();
		icewarm.PlayForward();
		yield return new WaitForSeconds(1.2f);
		//獣を引き込んでいたら、クリア
		if (isbeastin)
		{
			yield return new WaitForSeconds(1.5f);
			UpscreenClose(true);
			ui.magic.bookbtn.SetActive(false);
			ui.tool.move.obj.SetActive(false);
			screen.blocker.SetActive(true);
			backmirror.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			beastout.SetActive(true);
			yield return new WaitForSeconds(1.0f);
			ui.tool.top.obj.SetActive(true);
			UpscreenShow("Up_Text", "upscreen");
			TextShow("ステージ07セリフ", 35);
			clearcnt += 1;
		}
		//獣を引き込んでいなかったら、ノーマル鏡に
		else
		{
			ui.tool.top.obj.SetActive(true);
			ui.tool.action.obj.SetActive(true);
			up_screen.blocker.SetActive(false);
			ItemUse("item_mirror_ice");
			WarmChange();
		}
	}

	void WarmChange()
	{
		ItemGet("item_mirror", true);
		UpscreenClose(true);
		UpscreenShow("item_mirror", "upscreen");
		TextShow("获得道具时St07", 8);
	}

	public void OnUpMirror()
	{
		// Works only while the ice mirror is in use and the beast has not yet been pulled in.
		if (!isbeastin &&
			item.item_state.Contains("item_mirror_ice_u"))
		{
			up_mirroruse.SetActive(true);
			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			up_screen.blocker.SetActive(true);
			StartCoroutine(IBeastMirrorIn());
		}
	}

	IEnumerator IBeastMirrorIn()
	{
		// The timeline is 0.5 s, then both tweens, then 1 s before mirrorbeast reverses, then 1.5
		// s. isbeastin is set at the very end, and later taps on the mirror are ignored after
		// that.
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("magic1");
		sleepbeast.PlayForward();
		mirrorbeast.PlayForward();
		yield return new WaitForSeconds(1.0f);
		mirrorbeast.PlayReverse();
		yield return new WaitForSeconds(1.5f);
		up_mirroruse.SetActive(false);
		up_mirrorbeast.SetActive(true);
		UpscreenShow("item_mirror_ice", "upscreen", true);
		TextShow("获得道具时St07", 10);
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);
		isbeastin = true;
	}

	public void OnUpItemMirror()
	{
		TextShow("ステージ07セリフ", 29);
	}
}
