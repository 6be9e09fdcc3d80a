/*
 * Runs stage 3 as flags and counters advanced by taps and back presses. Spice wakes the gargoyle
 * for the key, and the key opens the door to scr04. A solved post code opens the post, a confirmed
 * order yields ice grass, and ice grass on the balance changes the beast. BackBtnAction carries
 * each step's follow-up: a counter set to 1 by a finished step is raised to 2 there, so its
 * follow-up runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager03 : GameManager {

	public GameObject itemspice;
	public GameObject beastplant;
	public GameObject beastbalance;
	public GameObject gagokey;
	public GameObject postflag;

	public GameObject up_itemspice;
	public GameObject up_gargoylewake;
	public GameObject up_postopen;
	public GameObject up_itemicegrace;
	public GameObject up_postclose;
	public GameObject up_useicegrace;
	public GameObject ui_orderinput;
	public GameObject up_order;
	public GameObject up_balancegrass;
	public GameObject up_balancebeast;
	public GameObject postupcol;
	public GameObject beastst05;
	public GameObject beastfire;
	public TweenAlpha balanceeye;
	public TweenPosition balanceleft;
	public TweenPosition balanceright;
	public TweenPosition itemkey;

	public Animator balance;


	int doorcnt = 0;
	int ordercnt = 0;
	int orderok = 0;
	int postcnt = 0;
	int beastcnt = 0;
	int endcnt = 0;

	bool isscr04 = false;
	bool ispostinput = false;
	bool ispostopen = false;
	bool isorderlook = false;
	bool isstart = false;
	bool isorderok = false;
	bool isgagowake = false;

	bool isgagofirst = false;
	bool ispostfirst = false;
	// Use this for initialization
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start());

		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);

		yield return new WaitForSeconds(0.01f);


		UiBookShow();

		AudioController.PlayMusic("bgm");
	}

	public override void MgicCloseEvent (){
		base.MgicCloseEvent ();
		if(!isstart){
			isstart = true;
			UpscreenShow("Up_Text", "upscreen", false);
			TextShow ("ステージ03セリフ", 0);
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
	}





	public override void BackBtnAction(){
		base.BackBtnAction ();
		if(doorcnt == 1){
			doorcnt++;
			UpscreenClose(false);
			OnScr03Move();

		}
		// After the first OnOrder, this back press marks the sheet as read and opens the order
		// input over a blocked up screen; later OnOrder taps open it directly.
		if(ordercnt == 1 && !isorderlook){
			OnPost ();
			isorderlook = true;
			ordercnt++;
			up_screen.blocker.SetActive(true);
			ui_orderinput.SetActive(true);
		}
		if(orderok == 1){
			orderok++;
			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			up_screen.blocker.SetActive(true);
			StartCoroutine(IOrderOk ());
		}
		// postcnt is set by InputAfter. This press locks navigation and the book, and IInputAfter
		// opens the post.
		if(postcnt == 1){
			postcnt++;
			ui.tool.top.obj.SetActive(false);
			ui.tool.move.obj.SetActive(false);
			ui.magic.bookbtn.SetActive(false);
			up_screen.blocker.SetActive(true);

			StartCoroutine(IInputAfter());


		}
		// Example: after IBalanceMove, beastcnt is 1. The first back press sets beastcnt to 2 and
		// endcnt to 1 and hides the plant beast. The else-if holds StageClear until the second
		// press.
		if(beastcnt == 1){
			beastcnt++;
			endcnt++;
			beastplant.SetActive(false);
			UpscreenShow("Up_Text", "upscreen", false);
			TextShow ("ステージ03セリフ", 23);
		}else if(endcnt == 1){
			endcnt++;
			StartCoroutine (StageClear());
		}
	}



	public void OnItemSpice(){
		ItemGet("item_spices",true,true);
		itemspice.SetActive(false);
		up_itemspice.SetActive(false);

		UpscreenShow ("item_spices", "upscreen", false);
		TextShow ("获得道具时St03", 0);
	}

	public void OnUpGargoyleSt03(){
		if(isgagofirst){
			if(item.item_state.Contains("item_spices_u")){
				AudioController.Play ("water");
				ItemUse ("item_spices");
				TextShow ("ステージ03セリフ", 8);
				up_gargoylewake.SetActive(false);
				itemkey.PlayForward ();
				ui.tool.top.obj.SetActive(false);
				ui.tool.action.obj.SetActive(false);
				up_screen.blocker.SetActive(true);
				StartCoroutine(IGargoyleWake ());
			}else{
				if(!isgagowake){
					TextShow ("ステージ03セリフ", 5);
				}
			}
		}else{
			isgagofirst = true;
			TextShow ("ステージ03セリフ", 5);
		}
	}

	/// <summary>
	/// The key is granted only after 1.3 s, once isgagowake is set and controls return.
	/// </summary>
	IEnumerator IGargoyleWake(){
		yield return new WaitForSeconds(0.3f);
		up_screen.blocker.SetActive(true);
		yield return new WaitForSeconds(1);
		isgagowake = true;
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		up_screen.blocker.SetActive(false);
		KeyGet ();
	}

	void KeyGet(){
		gagokey.SetActive(false);
		ItemGet("item_key",true,true);
		UpscreenShow ("item_key", "upscreen", false);
		TextShow ("获得道具时St03", 2);
	}


	public void OnBeastPlant(){
		TextShow ("共通セリフ", 25);
	}



	public void OnDoorScr03St03(){
		if(!isscr04){
			UpscreenShow ("Up_DoorScr03", "upscreen", true);
			TextShow ("共通セリフ", 0);
		}else{
			OnScr03Move ();
		}
	}


	/// <summary>
	/// doorcnt at 1 makes the next back press close the up screen and call OnScr03Move; isscr04
	/// lets later door taps skip the close-up.
	/// </summary>
	public void OnUpScr03Door(){
		if(item.item_state.Contains("item_key_u")){
			AudioController.Play ("open");
			ItemUse ("item_key");
			TextShow ("共通セリフ", 48);
			doorcnt++;
			isscr04 = true;
		}
	}


	public void OnPostSt03(){
		OnPost ();
		ispostopen = false;
		up_postopen.SetActive(false);
		up_postclose.SetActive(true);
		if(!ispostfirst){
			ispostfirst = true;
			TextShow ("ステージ03セリフ", 14);
		}
	}

	/// <summary>
	/// Until IInputAfter sets ispostinput, taps open the button panel; after that, they toggle the
	/// lid.
	/// </summary>
	public void OnUpPostSt03(){
		if(!ispostinput){
			UpscreenShow ("Up_PostBtn", "upscreen", true);
		}else{
			if(!ispostopen){
				AudioController.Play ("shelf");
				ispostopen = true;
				up_postopen.SetActive(true);
				up_postclose.SetActive(false);
			}else{
				AudioController.Play ("shelf");
				ispostopen = false;
				up_postopen.SetActive(false);
				up_postclose.SetActive(true);
			}
		}
	}
	public void InputAfter(){
		postcnt++;
		TextShow ("共通セリフ", 48);

	}

	IEnumerator IInputAfter(){
		yield return new WaitForSeconds(0.8f);
		ispostopen = true;
		up_postclose.SetActive(false);
		up_postopen.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ispostinput = true;

		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);

		up_screen.blocker.SetActive(false);

	}


	public void OnOrder(){
		if(!isorderlook){
			ordercnt++;
			postupcol.SetActive(false);
			up_order.GetComponent<Collider>().enabled = false;
			TextShow ("ステージ03セリフ", 12);
			up_screen.blocker.SetActive(true);
		}else{
			up_screen.blocker.SetActive(true);
			ui_orderinput.SetActive(true);
		}
	}

	/// <summary>
	/// orderok at 1 makes the next back press run IOrderOk; the post stays blocked while the line
	/// shows.
	/// </summary>
	public void OrderInputOK(){
		orderok++;
		postupcol.SetActive(false);
		up_order.GetComponent<Collider>().enabled = false;
		up_screen.blocker.SetActive(true);
		ui_orderinput.SetActive(false);
		TextShow ("ステージ03セリフ", 19);
	}

	/// <summary>
	/// Closes the lid and the up screen, then re-enables the post colliders, swaps the order sheet
	/// for ice grass and the flag, and lifts both blockers.
	/// </summary>
	IEnumerator IOrderOk(){
		yield return new WaitForSeconds(0.8f);
		ispostopen = false;
		up_postopen.SetActive(false);
		up_postclose.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		UpscreenClose(false);
		ui.tool.move.obj.SetActive(false);
		screen.blocker.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		AudioController.Play ("tin");
		postupcol.SetActive(true);
		up_order.GetComponent<Collider>().enabled = true;
		up_order.SetActive(false);
		up_itemicegrace.SetActive(true);
		postflag.SetActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		screen.blocker.SetActive(false);
		up_screen.blocker.SetActive(false);
	}



	/// <summary>
	/// The input hides and the post colliders come back, so OnOrder can reopen the input.
	/// </summary>
	public void OrderInputNG(){
		ui_orderinput.SetActive(false);
		postupcol.SetActive(true);
		up_order.GetComponent<Collider>().enabled = true;
		TextShow ("ステージ03セリフ", 17);
	}


	public void OnItemIceGrass(){
		
		ItemGet("item_icegrass",true,true);

		up_itemicegrace.SetActive(false);

		UpscreenShow ("item_icegrass", "upscreen", false);
		TextShow ("获得道具时St03", 4);
	}


	/// <summary>
	/// Acts only with ice grass selected; IBalanceMove plays the balance animations and sets
	/// beastcnt to 1.
	/// </summary>
	public void OnUpBalanceRight(){
		if(item.item_state.Contains("item_icegrass_u")){
			AudioController.Play ("gacha");
			ItemUse ("item_icegrass");
			up_balancegrass.SetActive(true);
			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			StartCoroutine (IBalanceMove());
		}
	}

	IEnumerator IBalanceMove(){
		yield return new WaitForSeconds(0.5f);
		balance.Play ("movegrass");
		yield return new WaitForSeconds(1);
		AudioController.Play ("gacha");
		up_balancebeast.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		balance.Play ("movebeast");
		yield return new WaitForSeconds(1.2f);
		AudioController.Play ("magic2");
		balanceeye.PlayForward ();
		yield return new WaitForSeconds(0.2f);
		balance.Play ("movebeastchange");
		yield return new WaitForSeconds(1.2f);
		balanceeye.PlayReverse ();
		yield return new WaitForSeconds(1.2f);
		up_balancebeast.SetActive(false);

		beastcnt++;
		TextShow("ステージ03セリフ", 21);


		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
	}

	public void OnBeastSt03(){

	}

	/// <summary>
	/// This beast takes no item: the flame always plays, and IFireNon restores the beast after 1.2
	/// s and the controls after 1.5 s.
	/// </summary>
	public void OnFireDragon(){
			AudioController.Play ("fire");
			beastst05.SetActive(false);
			beastfire.SetActive(true);

			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("共通セリフ", 4);

			ui.tool.top.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);
			screen.blocker.SetActive(true);
			StartCoroutine(IFireNon());
	}

	IEnumerator IFireNon(){
		yield return new WaitForSeconds(1.2f);
		beastst05.SetActive(true);
		beastfire.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		screen.blocker.SetActive(false);
	}






}
