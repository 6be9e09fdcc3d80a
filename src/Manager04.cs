/*
 * Runs stage four by holding puzzle progress in private flags and counters and reacting to taps,
 * dialogue closes and screen changes routed in through GameManager overrides. Tap handlers test
 * item_state for item names, usually with a "_u" suffix, then consume or grant items. While a
 * timed coroutine plays tweens, they hide the tool bars and raise a blocker, restoring both at the
 * end. Several steps take two calls: a handler sets a counter such as doorcnt, beastcall,
 * nonmarkbookcnt or flyafter to 1, and BackBtnAction acts on that value when the player closes the
 * current screen. Gates include isrecipe for powders and soup, both ingredients for the bowl, and
 * candy2 for the beast's exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager04 : GameManager {

	//ステージ外要素
	public GameObject itemcup;
	public GameObject itempowder;
	public GameObject candykanse;
	//このステージに出る要素
	public GameObject beastbefore;
	public GameObject beastfly;

	public GameObject up_itemcup;
	public GameObject up_itempowder;
	public GameObject up_itemkey;
	public GameObject up_itembookmark;
	public GameObject up_shelfletter;
	public GameObject up_candykanse;
	public GameObject up_bookmarkuse;
	public GameObject up_candyuse;
	public GameObject up_makimodoopen;
	public GameObject up_makicupuse;
	public GameObject up_modotop;

	/// <summary>
	/// Disabled on every OnBeastSt04 tap and re-enabled by BackBtnAction; it is deactivated only
	/// after the item_candy2 branch has set isbeastfly.
	/// </summary>
	public Collider beastcol;
	public GameObject beastst05;
	public GameObject beastfire;
	public GameObject booklight;
	public GameObject pagelight;
	public GameObject bookmark;
	public GameObject bookmarklight;
	public GameObject changepage;
	public GameObject dummypage;
	public GameObject astrologymark;
	public GameObject deskmark;
	public GameObject astmark;
	public GameObject deskbookmark;

	public TweenAlpha booktext00;
	public TweenAlpha booktext01;
	public TweenAlpha booktext02;
	public TweenAlpha booktext03;
	public TweenAlpha booktext04;
	public TweenAlpha textin00;
	public TweenAlpha textin01;
	public TweenAlpha textin02;
	public TweenAlpha textin03;
	public TweenAlpha textin04;

	public TweenAlpha candy00;
	public TweenAlpha candy01;
	public TweenAlpha candy02;
	public TweenAlpha candy03;
	public TweenAlpha candy04;
	public TweenAlpha candy05;

	public TweenAlpha modolight;		//まきおドロップ
	public TweenRotation modostick;	//まきおドロップ

	/// <summary>
	/// Stirring tween, enabled only when OnKitchenBowlSt04 finds both ingredients ready; CandyKanse
	/// or closing Up_Bowl disables it.
	/// </summary>
	public TweenPosition	bowlstick;	//混ぜるやつだよ
	public GameObject leftpow;	//粉
	public GameObject rightpow;	//粉
	public GameObject drag;

	//ここから変数
	private int voicemode;//=0;
	/// <summary>
	/// OnBeastSt04 raises this from 0 to 1; BackBtnAction then resets it to 0, or sets it to 2 when
	/// the beast flies.
	/// </summary>
	private int beastcall;//=0;
	/// <summary>
	/// IBeastFly sets this to 1; the next BackBtnAction moves it to 2, so StageClear starts once.
	/// </summary>
	private int flyafter;//=0
	/// <summary>
	/// Set to 1 when the library key opens the door; the next BackBtnAction moves it to 2 and walks
	/// to screen 5 once.
	/// </summary>
	private int doorcnt;//=0;
	/// <summary>
	/// Raised by IAstBookMarkAfter after a bookmark is placed. At 1, BackBtnAction returns the
	/// bookmark, hides all four mark objects and resets it to 0, so the bookmark can be used again.
	/// </summary>
	private int nonmarkbookcnt;//=0

	private bool islibrarydoor;// = false;
	/// <summary>
	/// ismakimodoopen tracks whether the makimodo panel shows its open state; ismodook marks that
	/// IMakimodo finished and the cup is ready to collect.
	/// </summary>
	private bool ismakimodoopen;// = false;
	private bool ismodook;
	private bool isbowlup;// = false;
	private bool isbeastfly;// = false;
	/// <summary>
	/// Ensures the opening dialogue plays only on the first MgicCloseEvent.
	/// </summary>
	private bool isstart;// = false;
	/// <summary>
	/// Set at the end of IDummyBookMark; OnItemPowder and OnUpSoup do nothing until it is true.
	/// </summary>
	private bool isrecipe;// = false;
	private bool isspelllook;// = false;
	/// <summary>
	/// Blocks taking item_candy0 twice; each OnBeastSt04 branch that uses a numbered candy clears
	/// it so another can be fetched.
	/// </summary>
	private bool iscandyhave;// = false;
	private bool islibraryfirst;//=false;
	private bool iscandymake;//=false;
	private bool ispowderget;//=false;
	private bool isdragget;//=false;

	/// <summary>
	/// ステージ毎の初期化
	/// </summary>
	override protected IEnumerator Start () {
		// Base setup runs first; the 0.01 s wait defers UiBookShow until after the action and move
		// bars are activated.
		yield return StartCoroutine(base.Start());
		ui.tool.action.obj.SetActive( true );
		ui.tool.move.obj.SetActive( true );
		yield return new WaitForSeconds(0.01f);
		UiBookShow();
		AudioController.PlayMusic("bgm");
	}
	//ストーリー読んだあとに再生したいのはこちら(ここにプレイ中ボイスね)
	public override void MgicCloseEvent (){
		base.MgicCloseEvent ();
		// Later closes of the magic book skip this, so dialogue 0 plays once.
		if (isstart == false) {
			isstart = true;
			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("ステージ04セリフ", 0);
		}
	}

	//ステージの状態
	override protected void StageUpdate (){
	}
	/// <summary>
	/// Reads the names of the tapped 3D and 2D objects and logs the 2D name; no stage-specific
	/// branch follows.
	/// </summary>
	override protected void Gimmic(Transform obj3d = null, Transform obj2d = null){
		base.Gimmic (obj3d, obj2d);
		string nam3d = string.Empty;
		string nam2d = string.Empty;
		if (obj3d != null) {
			nam3d = obj3d.name;
		}
		if (obj2d != null) {
			nam2d = obj2d.name;
			Debug.Log( nam2d );
		}
	}

	//スクロールのイベント(1は左移動、２は右移動
	public override void LocationEvent(int screen_num){
		base.LocationEvent (screen_num);
		switch( screen_num )
		{
		// Only screen 5 is handled: the first arrival hides the move bar and, after 0.3 s, shows
		// dialogue 8.
		case 5:
			if (islibraryfirst == false) {
				ui.tool.move.obj.SetActive (false);
				islibraryfirst = true;
				StartCoroutine (ILibraryFirst());
			}
			break;
		}
	}
	IEnumerator ILibraryFirst(){
		yield return new WaitForSeconds (0.3f);
		ui.tool.move.obj.SetActive (false);
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ステージ04セリフ", 8);
	}
	//マジックブックを閉じたら
	public override void BackBtnAction(){
		base.BackBtnAction ();
		//もじぱらの時だけやりたいこと
		if (up_screen.now_up.Contains ("Up_Bowl")) {
			if (isbowlup == true) {
				isbowlup = false;
				bowlstick.enabled = false;
			}
		}
		// Each counter branch runs at most once per value, because it moves the counter off 1
		// before acting.
		if (doorcnt == 1) {
			doorcnt++;
			UpscreenClose (false);
			OnScr05Move ();
		}
		if (beastcall == 1) {
			beastcall = 0;
			up_screen.blocker.SetActive (false);
			beastcol.enabled = true;
			// Only the item_candy2 branch sets isbeastfly. Example: use item_candy2 on the beast
			// (beastcall 1), close, and the collider is removed, beastcall becomes 2, all UI is
			// hidden, and IBeastFly runs.
			if (isbeastfly == true) {
				beastcol.gameObject.SetActive (false);
				beastcall = 2;
				UpscreenClose (true);
				ui.magic.bookbtn.SetActive (false);
				ui.tool.top.obj.SetActive(false);
				ui.tool.move.obj.SetActive(false);
				ui.tool.action.obj.SetActive(false);
				screen.blocker.SetActive(true);
				StartCoroutine (IBeastFly ());
			}
		}
		if (flyafter == 1) {
			flyafter++;
			StartCoroutine( StageClear () );
		}
		if (nonmarkbookcnt == 1) {
			nonmarkbookcnt = 0;
			// The returned bookmark can then go into the remaining book.
			ItemGet( "item_bookmarker", true, true );
			UpscreenShow ("item_bookmarker", "upscreen", false);
			astrologymark.SetActive (false);
			deskmark.SetActive (false);
			astmark.SetActive (false);
			deskbookmark.SetActive (false);
		}
	}

	//入り口バーン(ビーストん視点アニメーション
	IEnumerator IBeastFly(){
		//ねんね崩れて
		yield return new WaitForSeconds (0.5f);
		beastbefore.SetActive (false);
		beastfly.SetActive (true);

		yield return new WaitForSeconds (1f);
		beastfly.GetComponent<TweenAlpha>().PlayReverse();

		//ふえんしる来て
		yield return new WaitForSeconds (0.5f);
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ステージ04セリフ", 47);
		ui.tool.top.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		flyafter++;
	}

	/// <summary>
	/// Removes both the scene and close-up cup once it is taken.
	/// </summary>
	public void OnItemCupAfter(){
		ItemGet( "item_cup_broken_key", true, true );
		itemcup.SetActive (false);
		up_itemcup.SetActive (false);
		UpscreenShow ("item_cup_broken_key", "upscreen", false);
		TextShow ("获得道具时St04", 0);
	}

	//まきおドロップ
	public void OnItemPowder(){
		//読んだよ！の時スペル書に書いてある順番に粉をゲットするよ
		if (isrecipe == true) {
			ItemGet ("item_powder_b", true, true);
			ItemGet ("item_powder_c", true, true);
			itempowder.SetActive (false);
			up_itempowder.SetActive (false);
			UpscreenShow ("Up_ItemPowder", "upscreen", false);
			TextShow ("获得道具时St04", 12);
			ispowderget = true;
		}
	}
	/// <summary>
	/// Swaps item_cup_broken_key for item_cup_broken plus item_key_library.
	/// </summary>
	public void OnItemKeySt04(){
		ItemUse ("item_cup_broken_key");
		ItemGet ("item_cup_broken", true, true);
		ItemGet ("item_key_library", true, true);
		up_itemkey.SetActive (false);
		UpscreenShow ("item_key_library", "upscreen", false);
		TextShow ("获得道具时St04", 2);
	}
	/// <summary>
	/// Four states are tested in order: closed opens; open with item_cup_broken_u plays IMakimodo;
	/// open without it closes again; after IMakimodo (ismodook) the cup is given. The broken-cup
	/// test comes before ismodook.
	/// </summary>
	public void OnUpMakimodoSt04(){
		if (ismakimodoopen == false) {
			AudioController.Play ( "ton" );
			ismakimodoopen = true;
			up_makimodoopen.SetActive (true);
			up_modotop.SetActive (false);
		}else if (item.item_state.Contains ("item_cup_broken_u")) {
			ItemUse ("item_cup_broken");
			up_makicupuse.SetActive (true);
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
			StartCoroutine (IMakimodo ());

		} else if (ismodook == false) {
			AudioController.Play ( "ton" );
			ismakimodoopen = false;
			up_makimodoopen.SetActive (false);
			up_modotop.SetActive (true);
		} else {
			ItemGet ("item_cup", true, true);
			up_makicupuse.SetActive (false);
			UpscreenShow ("item_cup", "upscreen", false);
			ismodook = false;
			TextShow ("获得道具时St04", 4);
			up_screen.blocker.SetActive (false);
		}
	}
	//しめりかつみき獣
	IEnumerator IMakimodo(){
		yield return new WaitForSeconds (0.5f);
		AudioController.Play ( "ton" );
		ismakimodoopen = false;
		up_makimodoopen.SetActive (false);
		up_modotop.SetActive (true);
		//5個
		yield return new WaitForSeconds (0.3f);
		modolight.PlayForward ();
		modostick.PlayForward ();

		yield return new WaitForSeconds (1f);
		modolight.PlayReverse ();

		yield return new WaitForSeconds (1f);
		AudioController.Play ( "tin" );

		yield return new WaitForSeconds (0.5f);
		AudioController.Play ( "ton" );
		ismodook = true;
		ismakimodoopen = true;
		up_makimodoopen.SetActive (true);
		up_modotop.SetActive (false);
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);
	}

	//スープの時
	public void OnUpSoup(){
		//コップをもっていて、レシピをよんだことがある状態
		if (item.item_state.Contains ("item_cup_u") && isrecipe == true) {
			ItemUse ("item_cup");
			ItemGet ("item_cup_soup", true, true);
			UpscreenShow ("item_cup_soup", "upscreen", false);
			TextShow ("获得道具时St04", 10);
			isdragget = true;
		}
	}

	//本棚のレター
	public void OnUpShelfLetter(){
		up_shelfletter.SetActive (true);
	}

	//2つ目の部屋に行くいどうんション
	public void OnScr05DoorSt04(){
		// Before the key is used, the door close-up opens; afterwards the tap moves straight to
		// screen 5.
		if (islibrarydoor == false) {
			UpscreenShow ("Up_DoorScr05", "upscreen", true);
			TextShow ("共通セリフ", 0);
		} else {
			OnScr05Move ();
		}
	}
	public void OnUpScr05Door(){
		if (item.item_state.Contains ("item_key_library_u")) {
			AudioController.Play ( "open" );
			// doorcnt becomes 1 here; the move happens when the player closes the screen through
			// BackBtnAction.
			doorcnt++;
			ItemUse ("item_key_library");
			TextShow ("共通セリフ", 48);
			islibrarydoor = true;
		}
	}
	//図書室で机終了
	public void OnItemBookMark(){
		ItemGet ("item_bookmarker", true, true);
		up_itembookmark.SetActive (false);
		UpscreenShow ("item_bookmarker", "upscreen", false);
		TextShow ("获得道具时St04", 6);
	}

	//引き出しの中に入ってる本んショ開く
	public void OnLibraryDeskBookSt04(){
		UpscreenShow ("Up_DeskBook", "upscreen", true);
		TextShow ("图书馆书", 0);
	}
	public void OnUpLibraryDeskBookSt04(){
		AudioController.Play("pera");
		UpscreenShow ("Up_DeskBook_Opem", "upscreen", true);
	}
	public void OnUpLibraryDeskBookOpenSt04(){
		// Placing the bookmark uses the same IAstBookMarkAfter path as the astrology book.
		if (item.item_state.Contains ("item_bookmarker_u")) {
			AudioController.Play ("ton");
			//しおりを使うやつだよ
			ItemUse ("item_bookmarker");
			deskmark.SetActive (true);
			deskbookmark.SetActive (true);
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
			StartCoroutine (IAstBookMarkAfter ());
		} else {
			TextShow ("图书馆书", 2);
		}
	}

	//まじかるつーるの本
	public void OnAstrologyBookSt04() {
		UpscreenShow ("Up_Book_Astrology", "upscreen", true);
		TextShow ("图书馆书", 5);
	}
	public void OnUpAstrologyBookSt04() {
		AudioController.Play("pera");
		UpscreenShow ("Up_BookAstrology_Open", "upscreen", true);
	}
	public void OnUpAstrologyBookOpenSt04() {
		if (item.item_state.Contains ("item_bookmarker_u")) {
			AudioController.Play ("ton");
			//しおりを使うやつだよ
			ItemUse ("item_bookmarker");
			astmark.SetActive (true);
			astrologymark.SetActive (true);
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
			StartCoroutine (IAstBookMarkAfter ());
		} else {
			TextShow ("图书馆书", 7);
		}
	}
	//本んショが開いてから
	IEnumerator IAstBookMarkAfter(){
		yield return new WaitForSeconds (0.5f);
		UpscreenBack ();
		yield return new WaitForSeconds (1f);
		nonmarkbookcnt++;

		TextShow ("ステージ04セリフ", 11);
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (true);
	}

	public void OnMaficaltoolBookSt04() {
		UpscreenShow ("Up_Book_Maficaltool", "upscreen", true);
		TextShow ("图书馆书", 9);
	}
	public void OnUpMaficaltoolBookSt04() {
		AudioController.Play("pera");
		UpscreenShow ("Up_BookMaficaltool_Open", "upscreen", true);
		// The page text depends on whether IDummyBookMark has already revealed the recipe.
		if (isrecipe == false) {
			TextShow ("图书馆书", 11);
		} else {
			TextShow ("ステージ04セリフ", 15);
		}
	}
	/// <summary>
	/// With the bookmark in use, the dummy page is swapped for the recipe; without it, the same
	/// text as the open book is shown.
	/// </summary>
	public void OnUpDummyPageSt04(){
		if (item.item_state.Contains ("item_bookmarker_u")) {
			AudioController.Play ("ton");
			ItemUse ("item_bookmarker");
			up_bookmarkuse.SetActive (true);
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
			StartCoroutine (IDummyBookMark ());
		} else if (isrecipe == false) {
			TextShow ("图书馆书", 11);
		} else {
			TextShow ("ステージ04セリフ", 15);
		}
	}
	//レシピページを開けてもらったら
	IEnumerator IDummyBookMark(){
		yield return new WaitForSeconds (0.5f);
		UpscreenBack ();
		bookmark.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		bookmarklight.SetActive (true);
		yield return new WaitForSeconds (1.2f);
		AudioController.Play ("magic1");
		booklight.SetActive (true);
		pagelight.SetActive (true);
		yield return new WaitForSeconds (1.2f);
		booklight.GetComponent<TweenAlpha> ().PlayReverse ();
		dummypage.SetActive (false);
		changepage.SetActive (true);
		yield return new WaitForSeconds (1.2f);

		UpscreenShow ("Up_BookMaficaltool_Open", "upscreen", true);
		TextShow ("ステージ04セリフ", 13);
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);
		isrecipe = true;
	}

	//呪文書（ケーキ）
	public void OnSpellBookSt04() {
		UpscreenShow ("Up_Book_Spell", "upscreen", true);
		//呪文が読まれないでいる時
		if (isspelllook == false) {
			isspelllook = true;
			TextShow ("ステージ04セリフ", 25);
		} else {
			//呪文が読まれている時
			TextShow ("图书馆书", 13);
		}
	}
	public void OnUpSpellBookSt04(){
		AudioController.Play("pera");
		UpscreenShow ("Up_BookSpell_Open", "upscreen", true);
	}
	//ここに呪文のよみのお話があるので
	public void OnUpSpellOpen(int num){
		//押したやつを光らせる
		switch( num ){
		case 0:
			booktext00.PlayForward ();
			break;
		case 1:
			booktext01.PlayForward ();
			break;
		case 2:
			booktext02.PlayForward ();
			break;
		case 3:
			booktext03.PlayForward ();
			break;
		case 4:
			booktext04.PlayForward ();
			break;
		default:
			break;
		}

		//キャンディを持っていたら
		if (item.item_state.Contains ("item_candy0")) {
			//出すやつを使う
			ItemUse ("item_candy0");
			up_candyuse.SetActive (true);
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
			StartCoroutine (ISpellCandyUse (num));
		} else {
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
			StartCoroutine (ISpellPush (num));
		}
	}
	//光るだけで動作なし
	IEnumerator ISpellPush(int num){
		yield return new WaitForSeconds (1f);
		//押したやつを消す
		switch( num ){
		case 0:
			booktext00.PlayReverse ();
			break;
		case 1:
			booktext01.PlayReverse ();
			break;
		case 2:
			booktext02.PlayReverse ();
			break;
		case 3:
			booktext03.PlayReverse ();
			break;
		case 4:
			booktext04.PlayReverse ();
			break;
		}
		yield return new WaitForSeconds (1f);
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);
		TextShow ("ステージ04セリフ", 53);
	}

	/// <summary>
	/// Maps num to the next candy index: num 0 gives candy01 and item_candy1, up to num 4, which
	/// gives candy05 and item_candy5. The full sequence takes 4 s before the candy is granted.
	/// </summary>
	IEnumerator ISpellCandyUse(int num){
		yield return new WaitForSeconds (1f);
		switch( num ){
		case 0:
			AudioController.Play ("magic2");
			booktext00.PlayReverse ();
			textin00.PlayForward ();
			break;
		case 1:
			AudioController.Play("magic2");
			booktext01.PlayReverse ();
			textin01.PlayForward ();
			break;
		case 2:
			AudioController.Play("magic2");
			booktext02.PlayReverse ();
			textin02.PlayForward ();
			break;
		case 3:
			AudioController.Play("magic2");
			booktext03.PlayReverse ();
			textin03.PlayForward ();
			break;
		case 4:
			AudioController.Play("magic2");
			booktext04.PlayReverse ();
			textin04.PlayForward ();
			break;
		}

		// それぞれのやつが出てくるさま
		yield return new WaitForSeconds (1f);
		switch( num ){
		case 0:
			// ResetToBeginning lets the candy tween replay from the start when the spell is used
			// again.
			candy01.ResetToBeginning ();
			candy01.PlayForward ();
			textin00.PlayReverse ();
			break;
		case 1:
			candy02.ResetToBeginning ();
			candy02.PlayForward ();
			textin01.PlayReverse ();
			break;
		case 2:
			candy03.ResetToBeginning ();
			candy03.PlayForward ();
			textin02.PlayReverse ();
			break;
		case 3:
			candy04.ResetToBeginning ();
			candy04.PlayForward ();
			textin03.PlayReverse ();
			break;
		case 4:
			candy05.ResetToBeginning ();
			candy05.PlayForward ();
			textin04.PlayReverse ();
			break;
		}
		//出てくるさまのうち1つだけ浮かぶよの時間
		yield return new WaitForSeconds (1f);

		//ビーストんへ行くショ
		yield return new WaitForSeconds (1f);
		up_candyuse.SetActive (false);
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);
		switch( num ){
		case 0:
			candy01.PlayReverse ();
			ItemGet ("item_candy1", true, true);
			UpscreenShow ("item_candy1", "upscreen", false);
			TextShow ("获得道具时St04", 16);
			break;
		case 1:
			candy02.PlayReverse ();
			ItemGet ("item_candy2", true, true);
			UpscreenShow ("item_candy2", "upscreen", false);
			TextShow ("获得道具时St04", 16);
			break;
		case 2:
			candy03.PlayReverse ();
			ItemGet ("item_candy3", true, true);
			UpscreenShow ("item_candy3", "upscreen", false);
			TextShow ("获得道具时St04", 16);
			break;
		case 3:
			candy04.PlayReverse ();
			ItemGet ("item_candy4", true, true);
			UpscreenShow ("item_candy4", "upscreen", false);
			TextShow ("获得道具时St04", 16);
			break;
		case 4:
			candy05.PlayReverse ();
			ItemGet ("item_candy5", true, true);
			UpscreenShow ("item_candy5", "upscreen", false);
			TextShow ("获得道具时St04", 16);
			break;
		}
	}

	//呪文をもってビーストとの対応の時
	public void OnBeastSt04(){
		if (item.item_state.Contains ("item_candy1_u")) {
			beastcol.enabled = false;
			up_screen.blocker.SetActive (true);
			beastcall++;
			ItemUse ("item_candy1");
			iscandyhave = false;
			TextShow ("ステージ04セリフ", 33);
		}else if (item.item_state.Contains ("item_candy2_u")) {
			beastcol.enabled = false;
			up_screen.blocker.SetActive (true);
			beastcall++;
			ItemUse ("item_candy2");
			iscandyhave = false;
			TextShow ("ステージ04セリフ", 45);
			// The only candy that makes the beast fly in BackBtnAction.
			isbeastfly = true;
		}else if (item.item_state.Contains ("item_candy3_u")) {
			beastcol.enabled = false;
			up_screen.blocker.SetActive (true);
			beastcall++;
			ItemUse ("item_candy3");
			iscandyhave = false;
			TextShow ("ステージ04セリフ", 36);
		}else if (item.item_state.Contains ("item_candy4_u")) {
			beastcol.enabled = false;
			up_screen.blocker.SetActive (true);
			beastcall++;
			ItemUse ("item_candy4");
			iscandyhave = false;
			TextShow ("ステージ04セリフ", 39);
		}else if (item.item_state.Contains ("item_candy5_u")) {
			beastcol.enabled = false;
			up_screen.blocker.SetActive (true);
			beastcall++;
			ItemUse ("item_candy5");
			iscandyhave = false;
			TextShow ("ステージ04セリフ", 42);
		} else {
			beastcol.enabled = false;
			up_screen.blocker.SetActive (true);
			beastcall++;
			TextShow ("ステージ04セリフ", 55);
		}
	}

	//4つ目の部屋の奥クリック
	public void OnKitchenBowlSt04(){
		//粉とスープをゲットしたら
		if (iscandymake == false) {
			if (ispowderget == true && isdragget == true) {
				leftpow.SetActive (true);
				rightpow.SetActive (true);
				drag.SetActive (true);
				bowlstick.ResetToBeginning ();
				bowlstick.enabled = true;
			}
		}
		OnKitchenBowl ();
	}
	//キャンデー出来上がり
	public void CandyKanse(){
		ItemUse ("item_powder_b");
		ItemUse ("item_powder_c");
		ItemUse ("item_cup_soup");
		leftpow.SetActive (false);
		rightpow.SetActive (false);
		drag.SetActive (false);
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);
		bowlstick.enabled = false;
			iscandymake = true;
			candykanse.SetActive (true);
			up_candykanse.SetActive (true);
		TextShow ("ステージ04セリフ", 23);
	}
	//台所のキャンデー取得
	public void OnItemCandy(){
		if (iscandyhave == false) {
			ItemGet ("item_candy0", true, true);
			iscandyhave = true;
			UpscreenShow ("item_candy0", "upscreen", false);
			TextShow ("获得道具时St04", 14);
		}
	}

	//ビースト火吹き
	public void OnFireDragon(){
		AudioController.Play("fire");
		beastst05.SetActive (false);
		beastfire.SetActive (true);
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("共通セリフ", 4);
		ui.tool.top.obj.SetActive( false );
		ui.tool.action.obj.SetActive( false );
		screen.blocker.SetActive (true);
		StartCoroutine (IFireNon ());
	}
	//火吹いていない基本絵
	IEnumerator IFireNon(){
		yield return new WaitForSeconds (1.2f);
		beastst05.SetActive (true);
		beastfire.SetActive (false);
		yield return new WaitForSeconds (0.3f);
		ui.tool.top.obj.SetActive( true );
		ui.tool.action.obj.SetActive( true );
		screen.blocker.SetActive (false);
	}

}
