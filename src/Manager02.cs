/*
 * Drives stage 2 as a chain of one-way flags. Four egg shells merge into one, which the egg shelf
 * turns into an egg. A stone in the bird's eye reveals the lamp door and switches the bird to the
 * keypad, and InputAfter then lets the scr03 door pass straight through. The beast lights firewood
 * for the fireplace, and the herb, taken only after the recipe is read, goes in the soup in either
 * order. The finished soup brings out beast04, and after OnBeastSt02 the next back press clears
 * the stage. Animated steps hide the tool bars and raise a blocker until their coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager02 : GameManager {

	public GameObject fireplacesoup;


	public GameObject up_boxtop;
	public GameObject up_boxopen;
	public GameObject up_itemstone;
	public GameObject up_usestone;
	public GameObject fireplacefire;
	public GameObject up_birdeye;
	public GameObject up_eggtop;
	public GameObject up_eggopen;
	public GameObject up_eggmodo;
	public GameObject up_itemwood;
	public GameObject up_firewooduse;
	public GameObject up_fireplacefire;
	public GameObject up_soupbuku;
	public GameObject up_useherb;
	public GameObject up_soupkanse;
	public GameObject beastobj;
	public GameObject beastfire;
	public GameObject backlampdoor;
	public GameObject backsmoke;
	public GameObject up_smoke;
	public TweenAlpha beast01;
	public TweenAlpha beast02;
	public TweenAlpha beast03;
	public TweenAlpha beast04;
	public TweenAlpha birdlight;
	public TweenAlpha egglight;
	public TweenRotation eggstick;
	public List<GameObject> eggs;
	public List<GameObject> up_eggs;
	public InputSt02 tenkey;

	/// <summary>
	/// eggcnt counts OnEgg calls, and the fourth call triggers the merge. inputcnt and beastcnt go
	/// from 0 to 1 when a task finishes and to 2 when BackBtnAction consumes them, so each
	/// follow-up runs on one back press only.
	/// </summary>
	int eggcnt = 0;
	int inputcnt = 0;
	int beastcnt = 0;

	bool iseggget = false;
	bool isboxopen = false;
	bool isscr03lock = false;
	bool isbirdstone = false;
	bool iseggmodo = false;
	bool isstart = false;
	bool iseggopen = false;
	bool iseggmodoget = false;
	bool isbeastfind = false;
	bool isrecipelook = false;
	bool isherbget = false;
	bool isfire = false;
	bool isherbin = false;

	// Use this for initialization
	protected override IEnumerator Start () {
		// The base setup must finish before the tool bars and the book UI are touched; the 0.01 s
		// wait defers the book by at least one frame.
		yield return StartCoroutine (base.Start());

		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);

		yield return new WaitForSeconds(0.01f);


		UiBookShow();

		AudioController.PlayMusic("bgm");
	}

	public override void MgicCloseEvent (){
		base.MgicCloseEvent ();
		// isstart makes the opening line show only on the first book close; later closes only run
		// the base handling.
		if(!isstart){
			isstart = true;
			UpscreenShow("Up_Text", "upscreen", false);
			TextShow ("ステージ02セリフ", 0);
		}
	}



	protected override void StageUpdate () {
	}



	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		base.Gimmic (obj3d, obj2d);
		string str3d = string.Empty;
		string str2d = string.Empty;
		if(obj3d != null){
			str3d = obj3d.name;
		}
		if(obj2d != null){
			str2d = obj2d.name;

			Debug.Log (str2d);

		}
	}



	public override void LocationEvent (int screen_num){
		base.LocationEvent (screen_num);
		switch(screen_num){
		// The first visit to screen 2 plays the beast sighting, and isbeastfind keeps it from
		// replaying.
		case 2:
			if(!isbeastfind){

				ui.tool.top.obj.SetActive(false);
				ui.tool.move.obj.SetActive(false);

				ui.magic.bookbtn.SetActive(false);
				screen.blocker.SetActive(true);

				StartCoroutine(IBeastMove());

				isbeastfind = true;
			}
			break;
		default:
			break;
		}

	}





	/// <summary>
	/// Shows the text line, hides the action bar and fades beast01 out, while beast02 and then
	/// beast03 each appear and fade back over 0.6 s. The tool bars then return and the blocker
	/// drops.
	/// </summary>
	IEnumerator IBeastMove(){
		yield return new WaitForSeconds(0.2f);
		screen.blocker.SetActive(true);
		yield return new WaitForSeconds(1);



		UpscreenShow("Up_Text", "upscreen", false);
		TextShow ("ステージ02セリフ", 17);

		ui.tool.action.obj.SetActive(false);

		beast01.PlayForward();
		beast02.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		beast02.PlayReverse();
		beast03.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		beast03.PlayReverse();



		ui.tool.top.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		screen.blocker.SetActive(false);


	}






	public override void BackBtnAction(){
		base.BackBtnAction ();
		// The two checks are independent, so one press runs both if both counters sit at 1.
		if(inputcnt == 1){
			inputcnt++;
			UpscreenClose(false);
			OnScr02Move();
		}
		if(beastcnt == 1){
			beastcnt++;
			StartCoroutine (StageClear ());
		}
	}


	/// <summary>
	/// num picks the same index in eggs, up_eggs and the shell item name. Example: calls with 2, 0,
	/// 3 and then 1 leave eggcnt at 4, so the last call uses all four shells and grants
	/// item_egg_shell.
	/// </summary>
	public void OnEgg(int num){
		eggs[num].SetActive(false);
		up_eggs[num].SetActive(false);
		eggcnt++;
		switch(num){
		case 0:
			ItemGet("item_egg_shell1",true,true);
			UpscreenShow ("item_egg_shell1", "up_screen", false);
			TextShow ("获得道具时St02", 0);
			break;
		case 1:
			ItemGet("item_egg_shell2",true,true);
			UpscreenShow ("item_egg_shell2", "up_screen", false);
			TextShow ("获得道具时St02", 0);
			break;
		case 2:
			ItemGet("item_egg_shell3",true,true);
			UpscreenShow ("item_egg_shell3", "up_screen", false);
			TextShow ("获得道具时St02", 0);
			break;
		case 3:
			ItemGet("item_egg_shell4",true,true);
			UpscreenShow ("item_egg_shell4", "up_screen", false);
			TextShow ("获得道具时St02", 0);
			break;
		default:
			break;
		}

		// The four shells are used before the combined shell is granted; iseggget then enables the
		// desk box.
		if(eggcnt == 4){
			ItemUse("item_egg_shell1");
			ItemUse("item_egg_shell2");
			ItemUse("item_egg_shell3");
			ItemUse("item_egg_shell4");

			ItemGet("item_egg_shell",true,true);


			TextShow ("获得道具时St02", 2);

			iseggget = true;
		}
	}


	/// <summary>
	/// Entering the desk view always starts with the box shut, so isboxopen matches the shown
	/// model.
	/// </summary>
	public void OnDeskScr01St01(){
		isboxopen = false;
		up_boxtop.SetActive(true);
		up_boxopen.SetActive(false);
		OnDeskScr01 ();
	}


	/// <summary>
	/// The box toggles only after the shells are merged; before that, taps do nothing.
	/// </summary>
	public void OnUpDeskBox(){
		if(iseggget){
			if(!isboxopen){
				AudioController.Play ("shelf");
				isboxopen = true;
				up_boxtop.SetActive(false);
				up_boxopen.SetActive(true);
			}else{
				AudioController.Play ("shelf");
				isboxopen = false;
				up_boxtop.SetActive(true);
				up_boxopen.SetActive(false);
			}
		}
	}

	public void OnRecipeSt02(){
		isrecipelook = true;
		UpscreenShow ("Up_Recipe", "upscreen", true);
		TextShow ("ステージ02セリフ", 20);
	}


	/// <summary>
	/// Before the egg is restored, taps open and close the lid, and a tap on the open lid with the
	/// combined shell selected starts IEggModo instead of closing it. Afterward, the first tap
	/// takes the egg and later taps do nothing.
	/// </summary>
	public void OnUpEggShelf(){
		if(!iseggmodo){
			if(!iseggopen){
				AudioController.Play ("ton");
				iseggopen = true;
				up_eggtop.SetActive(false);
				up_eggopen.SetActive(true);
			}else{
				if(item.item_state.Contains("item_egg_shell_u")){
					ItemUse ("item_egg_shell");
					TextShow ("ステージ02セリフ", 9);
					ui.tool.top.obj.SetActive(false);
					ui.tool.action.obj.SetActive(false);
					up_screen.blocker.SetActive(true);
					StartCoroutine(IEggModo ());
				}else{
					AudioController.Play ("ton");
					iseggopen = false;
					up_eggtop.SetActive(true);
					up_eggopen.SetActive(false);
				}

			}
		}else{
			if(!iseggmodoget){
				iseggmodoget = true;
				

				ItemGet("item_egg",true,true);
				up_eggmodo.SetActive(false);
				UpscreenShow("item_egg", "upscreen", false);
				TextShow ("获得道具时St02", 12);
			}
		}
	}

	/// <summary>
	/// iseggmodo is set only at the end, after the lid reopens with up_eggmodo shown.
	/// </summary>
	IEnumerator IEggModo(){
		yield return new WaitForSeconds(0.5f);
		up_screen.blocker.SetActive(true);
		AudioController.Play ("ton");
		iseggopen = false;
		up_eggtop.SetActive(true);
		up_eggopen.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		eggstick.PlayForward();
		egglight.PlayForward();
		yield return new WaitForSeconds(1);
		egglight.PlayReverse();
		yield return new WaitForSeconds(1);
		AudioController.Play ("tin");
		yield return new WaitForSeconds(0.5f);
		AudioController.Play ("ton");
		iseggopen = true;
		up_eggtop.SetActive(false);
		up_eggopen.SetActive(true);
		up_eggmodo.SetActive(true);
		iseggmodo = true;
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);

	}

	/// <summary>
	/// The herb can be taken once, and only after OnRecipeSt02 has set isrecipelook; any other tap
	/// shows a common line.
	/// </summary>
	public void OnItemHerb(){
		if(isrecipelook && !isherbget){

			ItemGet("item_herb",true,true);
			UpscreenShow ("item_herb", "up_screen", false);
			isherbget = true;
			TextShow ("获得道具时St02", 10);

		}else{
			TextShow ("共通セリフ", 60);
		}
	}


	public void OnItemStone(){
		up_itemstone.SetActive(false);

		ItemGet("item_stone",true,true);

		UpscreenShow ("item_stone", "up_screen", false);
		TextShow ("获得道具时St02", 4);
	}

	/// <summary>
	/// isscr03lock turns true in InputAfter; from then on, the door calls OnScr02Move instead of
	/// opening the close-up.
	/// </summary>
	public void OnScr03DoorSt01(){
		if(!isscr03lock){
			UpscreenShow ("Up_Door", "upscreen", true);
			TextShow ("ステージ02セリフ", 11);
		}else{
			OnScr02Move ();
		}
	}

	public void OnUpBirdInputObj(){
		if(!isbirdstone){
			UpscreenShow ("Up_BirdUp", "upscreen", true);
		}else{
			tenkey.KeyInit();
			UpscreenShow ("Up_BirdBtn", "upscreen", true);
		}
	}

	/// <summary>
	/// Acts only when the stone is selected. IBirdEye then leaves the close-up, lights the bird and
	/// reveals backlampdoor after about 3.2 s.
	/// </summary>
	public void OnUpBirdEye(){
		if(item.item_state.Contains("item_stone_u")){
			AudioController.Play ("gacha");
			ItemUse ("item_stone");
			up_usestone.SetActive(true);
			up_birdeye.SetActive(true);
			isbirdstone = true;
			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			up_screen.blocker.SetActive(true);
			StartCoroutine(IBirdEye ());
		}
	}

	IEnumerator IBirdEye(){
		yield return new WaitForSeconds(1.5f);
		UpscreenBack();
		yield return new WaitForSeconds(0.5f);
		birdlight.PlayForward();
		yield return new WaitForSeconds(1.2f);
		backlampdoor.SetActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);

	}


	/// <summary>
	/// Setting inputcnt to 1 makes the next back press close the up screen and move on, once.
	/// </summary>
	public void InputAfter(){
		inputcnt++;
		TextShow ("ステージ02セリフ", 15);
		isscr03lock = true;
	}




	public void OnItemFireWood(){
		ItemGet("item_firewoodo",true,true);

		up_itemwood.SetActive(false);

		UpscreenShow ("item_firewoodo", "upscreen", false);
		TextShow ("获得道具时St02", 6);
	}


	/// <summary>
	/// With firewood selected, the flame burns it and IFireDragon grants lit firewood after 1.5 s.
	/// Without it, the same flame plays with a common line and nothing changes.
	/// </summary>
	public void OnFireDragon(){
		if(item.item_state.Contains("item_firewoodo_u")){
			AudioController.Play ("fire");
			ItemUse ("item_firewoodo");

			ui.magic.bookbtn.SetActive(false);
			beastobj.SetActive(false);
			beastfire.SetActive(true);

			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			screen.blocker.SetActive(true);
			StartCoroutine(IFireDragon());

		}else{
			AudioController.Play ("fire");
			beastobj.SetActive(false);
			beastfire.SetActive(true);

			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("共通セリフ", 4);

			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			screen.blocker.SetActive(true);
			StartCoroutine(IFireNon());


		}
	}

	IEnumerator IFireNon(){
		yield return new WaitForSeconds(1.2f);
		beastobj.SetActive(true);
		beastfire.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		screen.blocker.SetActive(false);
	}
	IEnumerator IFireDragon(){
		yield return new WaitForSeconds(1.2f);
		beastobj.SetActive(true);
		beastfire.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		screen.blocker.SetActive(false);
		GetFire();
	}

	void GetFire(){
		ItemGet("item_firewoodo_fire",true,true);
		UpscreenShow ("item_firewoodo_fire", "upscreen", false);
		TextShow ("获得道具时St02", 8);
	}

	/// <summary>
	/// isfire is set before the coroutine, so a later OnUpSoup knows the fire is lit.
	/// </summary>
	public void OnUpFirePlace(){
		if(item.item_state.Contains("item_firewoodo_fire_u")){
			AudioController.Play ("fire");
			isfire = true;
			ItemUse("item_firewoodo_fire");
			up_firewooduse.SetActive(true);
			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			up_screen.blocker.SetActive(true);
			StartCoroutine(IFireWoodUse());
		}
	}

	IEnumerator IFireWoodUse(){
		yield return new WaitForSeconds(0.8f);
		up_firewooduse.SetActive(false);
		up_fireplacefire.SetActive(true);
		fireplacefire.SetActive(true);
		yield return new WaitForSeconds(1);
		AudioController.Play ("buku");
		up_smoke.SetActive(true);
		backsmoke.SetActive(true);
		up_soupbuku.SetActive(true);

		// If the herb went in first, this continues into the same finish as IHerbSoup. If the fire
		// came first, controls come back and the finish waits for OnUpSoup.
		if(isherbin){
			yield return new WaitForSeconds(1.8f);
			up_useherb.GetComponent<TweenAlpha>().PlayForward();
			up_soupkanse.SetActive(true);
			yield return new WaitForSeconds(1.2f);
			up_soupbuku.SetActive(false);
			fireplacesoup.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			UpscreenClose(true);
			ui.magic.bookbtn.SetActive(false);
			ui.tool.move.obj.SetActive(false);
			screen.blocker.SetActive(true);
			yield return new WaitForSeconds(0.8f);


			beast04.gameObject.SetActive(true);
			yield return new WaitForSeconds(1.5f);

			ui.tool.top.obj.SetActive(true);
			ui.tool.action.obj.SetActive(true);
			up_screen.blocker.SetActive(false);


			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("ステージ02セリフ", 25);



		}else{

			ui.tool.top.obj.SetActive(true);
			ui.tool.action.obj.SetActive(true);
			up_screen.blocker.SetActive(false);

		}






	}


	/// <summary>
	/// The herb goes in whenever it is selected. The finish starts here only if the fire is already
	/// lit; otherwise IFireWoodUse runs it through isherbin.
	/// </summary>
	public void OnUpSoup(){
		if(item.item_state.Contains("item_herb_u")){
			AudioController.Play ("water");
			isherbin = true;
			ItemUse ("item_herb");
			up_useherb.SetActive(true);
			if(isfire){
				ui.tool.top.obj.SetActive(false);
				ui.tool.action.obj.SetActive(false);
				up_screen.blocker.SetActive(true);
				StartCoroutine(IHerbSoup ());
			}
		}
	}
	/// <summary>
	/// The herb fades, the boiling pot gives way to fireplacesoup, the up screen closes, and
	/// beast04 appears before controls return.
	/// </summary>
	IEnumerator IHerbSoup(){
		yield return new WaitForSeconds(1.8f);
		up_useherb.GetComponent<TweenAlpha>().PlayForward();
		up_soupkanse.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		up_soupbuku.SetActive(false);
		fireplacesoup.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		UpscreenClose(true);
		ui.magic.bookbtn.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		screen.blocker.SetActive(true);
		yield return new WaitForSeconds(0.8f);


		beast04.gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);

		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);


		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ステージ02セリフ", 25);

	}


	/// <summary>
	/// Setting beastcnt to 1 makes the next back press start StageClear.
	/// </summary>
	public void OnBeastSt02(){
		beastcnt++;
		beast04.gameObject.SetActive(false);
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ステージ02セリフ", 27);

	}


}
