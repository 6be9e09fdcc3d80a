/*
 * Runs one stage's puzzle chain on top of GameManager. Start runs the base setup, enables the tool
 * buttons, then shows the book and the music. The public On... handlers react to taps: they check
 * private flags and the selected item (an "_u" entry in item.item_state), swap GameObjects, play
 * sounds and show close-ups or dialogue. Timed sequences run as coroutines that hide the top and
 * action tools and raise up_screen.blocker first, then restore them at the end. The counters
 * inpcnt, vinecnt and bakucnt are set to 1 by a handler, and BackBtnAction then carries out the
 * next step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// Members such as ui, up_screen, item, ItemGet, ItemUse, UpscreenShow, UpscreenClose and TextShow
/// are not declared here, so they come from GameManager.
/// </summary>
public class Manager06 : GameManager {

	//----------------------------------------
	//	開始時イベント
	//----------------------------------------
	protected override IEnumerator Start () {

		//----------------------------------------
		//	ステージ01必須
		//----------------------------------------
		yield return StartCoroutine(base.Start());

		//ツールボタン初期化
		ui.tool.action.obj.SetActive(true);
		// The action and move tools start visible in this stage; other code hides and restores
		// them around animations.
		ui.tool.move.obj.SetActive(true);

		// A 0.01 s wait puts UiBookShow on a later frame than the base setup and the tool changes.
		yield return new WaitForSeconds(0.01f);
		UiBookShow();
		AudioController.PlayMusic("bgm");
	}

	//----------------------------------------
	//	魔法陣
	//----------------------------------------
	public override void MgicCloseEvent(){
		// The base handling runs first on every close; the stage code below only adds to it.
		base.MgicCloseEvent();

		//ステージ進行スタート
		if (!isstart) {
			isstart = true;
			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("ステージ06セリフ", 0);
		}
	}

	//ステージ１アップデート
	protected override void StageUpdate () {}

	//ローカルギミック処理
	protected override void Gimmic( Transform obj3d = null , Transform obj2d = null ) {
		base.Gimmic(obj3d, obj2d);

		// A null object gives an empty name instead of a null reference.
		string name03d = ""; if (obj3d != null) { name03d = obj3d.name; }
		string name02d = ""; if (obj2d != null) { name02d = obj2d.name; }
	}

	//シーン移動
	public override void LocationEvent ( int screen_num ) {
		base.LocationEvent (screen_num);

	}

	//Tapボタン
	public override void TapBtnAction (string text_gimmic = "") { base.TapBtnAction (text_gimmic); }


	//Backボタン
	public override void BackBtnAction() {	
		// The base handling runs first. The three counter checks below are separate, so one back
		// press can move more than one chain forward.
		base.BackBtnAction ();

		//金庫
		if (inpcnt == 1) {
			// TableInputAfter moves inpcnt from 0 to 1, and this line moves it to 2. The drawer
			// therefore opens only once, and a later TableInputAfter call gives 3, which matches
			// no branch.
			inpcnt++;
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);

			StartCoroutine (IInputAfter ());
		}

		//蔓
		if (vinecnt == 1) {
			// This moves vinecnt past 1 so the door move below runs once for this counter.
			vinecnt++;
			OnScr04Move ();
		}

		//ベスト出現
		if (bakucnt == 1) {
			bakucnt++;
			UpscreenShow ( "Up_Text" , "upscreen"  , false);
			TextShow ("ステージ06セリフ", 21);
		} else if (bakucnt == 2) {
			StartCoroutine ( StageClear () );
		}
	}


	//====================================================================
	//	Upスクリーン処理
	//====================================================================

	//----------------------------------------
	//	寝室おすすめ
	//----------------------------------------
	public void OnNightArt(){
		UpscreenShow ("Up_NightPicture", "upscreen" , true);
	}

	//----------------------------------------
	//	冒険書
	//----------------------------------------
	public void OnUpEggShelf(){
		//モード未発動の時
		if (!iseggmodo) {
			// With the egg mode off there are three cases: a closed lid opens; an open lid with
			// item_flyer selected starts the mode change; an open lid without it closes again.
			if (!iseggopen) {
				//ふたがしまってる状態
				AudioController.Play("ton");

				iseggopen = true;
				eggtop.SetActive (false);
				eggopen.SetActive (true);

			} else {
				//ふたが開いている状態
				if (item.item_state.Contains ("item_flyer_u")) {
					// The flyer is used up here and comes back as item_flyer_recovery at the end
					// of IEggModo.
					ItemUse ("item_flyer");
				
					ui.tool.top.obj.SetActive (false);
					ui.tool.action.obj.SetActive (false);
					up_screen.blocker.SetActive (true);
				
					StartCoroutine (IEggModo ());
				} else {
					//鳴らす
					AudioController.Play ("ton");

					iseggopen = false;
					eggtop.SetActive (true);
					eggopen.SetActive (false);
				}
			}
		}
	}
	/// <summary>
	/// This closes the lid, plays the stick and light tweens, knocks, then reopens the lid in the
	/// new mode. The waits add up to 0.5+0.3+1+1+0.5+1 = 4.3 s before the tools come back.
	/// </summary>
	IEnumerator IEggModo(){

		yield return new WaitForSeconds (0.5f);

		AudioController.Play("ton");

		iseggopen = false;
		eggtop.SetActive (true);
		eggopen.SetActive (false);

		yield return new WaitForSeconds (0.3f);

		//モードチェンジ効果
		eggstick.PlayForward ();
		egglight.PlayForward ();
		yield return new WaitForSeconds (1f);
		egglight.PlayReverse ();
		yield return new WaitForSeconds (1f);

		//ノック
		AudioController.Play("tin");
		yield return new WaitForSeconds (0.5f);

		//戻してモードスイッチ
		AudioController.Play("ton");

		iseggopen  = true;
		eggtop.SetActive (false);
		eggopen.SetActive (true);
		// From here on OnUpEggShelf ignores all taps, so this sequence cannot run a second time.
		iseggmodo = true;

		//ツールボタン初期化
		yield return new WaitForSeconds(1f);

		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);

		ItemGet("item_flyer_recovery" , true , true);
		UpscreenShow ("item_flyer_recovery" , "upscreen" , false);
		TextShow ("获得道具时St06", 2);
	}


	//フライヤーモード発動前
	public void OnModoFlyer(){
		TextShow ("ステージ06セリフ", 8);
	}


	//----------------------------------------
	//	アイテム取得＋Upスクリーン処理【item_orgel】ディアオルゴール
	//----------------------------------------
	public void OnItemOrgel(){
		// Both the loft object and the close-up copy are hidden so the music box cannot be picked
		// up again.
		ItemGet("item_orgel" , true , true);
		loftorgel.SetActive (false);
		up_itemorgel.SetActive (false);
		UpscreenShow ("item_orgel", "upscreen" , false);
		TextShow ("获得道具时St06", 11);
	}


	//----------------------------------------
	//	アイテム取得＋Upスクリーン処理【item_flyer】
	//----------------------------------------
	public void OnItemFlyer(){
		ItemGet("item_flyer" , true , true);
		item_flyer.SetActive (false);
		UpscreenShow ("item_flyer" , "upscreen" , false);
		TextShow ("获得道具时St06", 0);
	}


	//----------------------------------------
	//	アイテム取得＋Upスクリーン処理【item_pot】
	//----------------------------------------
	public void OnItemPot(){
		ItemGet("item_pot" , true , true);
		item_pot.SetActive (false);

		up_itempot.SetActive (false);
		UpscreenShow ("item_pot", "upscreen" , false);
		TextShow ("获得道具时St06", 4);
	}


	//----------------------------------------
	//	図書室暖炉
	//	item_potを選択→水を汲む
	//----------------------------------------
	public void OnUpLibraryFire(){
		// Nothing happens unless the pot is the selected item; this swaps item_pot for
		// item_pot_water.
		if (item.item_state.Contains ("item_pot_u")) {
			AudioController.Play("water");

			ItemUse ("item_pot");
			ItemGet ("item_pot_water", true, true);
			UpscreenShow ("item_pot_water", "upscreen", false);
			TextShow ("获得道具时St06", 6);
		}
	}


	//----------------------------------------
	//	寝室ドア
	//----------------------------------------
	public void OnNightDoor(){
		if (!isnightroom) {
			UpscreenShow ("Up_BedDoor", "upscreen" , true);
			TextShow ("共通セリフ", 37);
		} else {
			//ドアオープン
			OnScr04Move();
		}
	}


	//----------------------------------------
	//	寝室ドア
	//----------------------------------------
	public void OnUpNightDoorPlant(){
		// This needs the filled pot selected. It plays the three vine tweens, shows the water and
		// locks input while IMandraWater runs.
		if (item.item_state.Contains ("item_pot_water_u")) {
			AudioController.Play("water");

			ItemUse ("item_pot_water");

			//マンドラが自己再生開始
			mandravine01.PlayForward ();
			mandravine02.PlayForward ();
			mandravine03.PlayForward ();
			mandrawater.gameObject.SetActive(true);

			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
	
			StartCoroutine (IMandraWater ());
		}
	}
	IEnumerator IMandraWater(){

		yield return new WaitForSeconds (0.2f);
		AudioController.Play ("gasa");

		// After 0.2 + 2 s the vines have grown. The door opens and isnightroom is set, so later
		// door taps go straight through.
		yield return new WaitForSeconds (2f);

		vineback.SetActive (false);
		//鉢クローズ
		UpscreenClose (true);
		//ドアオープン
		OnScr04Move ();
		//ボタンスイッチON
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);

		isnightroom = true;

	}
		

	//----------------------------------------
	//	スノウグローブ
	//----------------------------------------
	public void OnUpSnowGlobeSwitch(){
		// Each tap toggles isglobeon. The two branches set the same snow and thermometer objects
		// to opposite states.
		if (!isglobeon) {
			AudioController.Play ("btn");
			isglobeon = true;

			up_snowoff.SetActive (false);
			up_snowon.SetActive (true);
			up_globelight.SetActive (true);
			up_globesnow01.SetActive (true);
			up_globesnow02.SetActive (true);

			//温度計
			up_metersun.SetActive (false);
			up_metermarksnow.SetActive (true);
			up_metersnow.SetActive (true);
			up_metersnowup.SetActive (true);

			//グローブ周りのスノーエフェクト
			scr_snow.SetActive(true);	//エフェクトが付いているオブジェクトをON
			// scr_snow is turned on before Play because a particle system on an inactive object
			// does not play. The off branch only stops the particles and leaves the object active.
			scr_snow.GetComponent<ParticleSystem>().Play();	//ParticleSystemを再生

		} else {
			AudioController.Play ("btn");
			isglobeon = false;

			up_snowoff.SetActive (true);
			up_snowon.SetActive (false);
			up_globelight.SetActive (false);
			up_globesnow01.SetActive (false);
			up_globesnow02.SetActive (false);

			//温度計
			up_metersun.SetActive (true);
			up_metermarksnow.SetActive (false);
			up_metersnow.SetActive (false);
			up_metersnowup.SetActive (false);

			//グローブ周りのスノーエフェクト
			scr_snow.GetComponent<ParticleSystem>().Stop();	//ParticleSystemを停止
		}
	}


	//----------------------------------------
	//	テーブルの引き出し
	//----------------------------------------
	public void OnUpNightTableDrawer(){
		// The drawer shows the lock close-up until istableinput is set by IInputAfter. After that,
		// each tap opens or closes it.
		if (!istableinput) {
			UpscreenShow ("Up_NightTable_Lock", "upscreen" , true);
		} else {
			if (!istableopen) {
				AudioController.Play ("drawer");
				istableopen = true;
				up_tableopen.SetActive (true);
			} else {
				AudioController.Play ("drawer");
				istableopen = false;
				up_tableopen.SetActive (false);
			}
		}
	}
	//金庫でリアクション処理
	public void TableInputAfter(){
		// This moves inpcnt from 0 to 1, so the next back press starts IInputAfter.
		TextShow ("共通セリフ", 48);
		inpcnt++;
	}
	IEnumerator IInputAfter(){

		yield return new WaitForSeconds (0.8f);

		//引き出しオープン
		AudioController.Play("drawer");

		// Both flags are set together, so the drawer opens unlocked and the next tap closes it.
		istableinput = true;
		istableopen = true;
		up_tableopen.SetActive (true);

		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);

	}


	//----------------------------------------
	//	アロマオイル
	//----------------------------------------
	public void OnItemAromaOil(){
		ItemGet("item_aroma" , true , true);
		up_itemaromaoil.SetActive (false);
		UpscreenShow ("item_aroma", "upscreen" , false);
		TextShow ("获得道具时St06", 8);
	}


	//----------------------------------------
	//	テーブル
	//----------------------------------------
	public void OnUpNightTable(){
		// The first tap places the music box only if item_orgel is selected. Once it is placed,
		// each tap while issleep is false plays it with the BGM paused.
		if (!isorgelput) {
			//置く
			if (item.item_state.Contains ("item_orgel_u")) {
				ItemUse ("item_orgel");

				nightorgel.SetActive (true);
				up_orgelput.SetActive (true);
				isorgelput = true;
			}

		} else {
			if (!issleep)
			{
				//オルゴール処理
				//自動寝
				AudioController.PauseCategory ("BGM", 0f);
				AudioController.Play ("spring");

				ui.tool.top.obj.SetActive (false);
				ui.tool.action.obj.SetActive (false);
				up_screen.blocker.SetActive (true);

				StartCoroutine (IOrgelAfter ());
			}
		}
	}
	IEnumerator IOrgelAfter(){

		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("orgel");

		UpscreenClose (true);
		ui.magic.bookbtn.SetActive (false);
		// The move tool is hidden during the music. Only the branch where no beast has been seen
		// shows it again.
		ui.tool.move.obj.SetActive (false);

		//音符が流れ出す
		onpu.PlayForward ();

		// If the beast was already seen in the mirror, it falls asleep. If aroma was also used,
		// the baku appears at once and the same visuals as IBaku run, without their sounds.
		if (isbeastlook) {
			//獣シャドウ見てた場合
			yield return new WaitForSeconds (1f);
			UpscreenShow ("Up_Mirror", "upscreen" , true);
			ui.tool.action.obj.SetActive (false);

			yield return new WaitForSeconds (0.5f);
			issleep = true;
			beast01.PlayReverse ();
			beast02.PlayForward ();
			AudioController.Play ("sleep");

			//アロマ使用していたら
			if (isaroma) {
				yield return new WaitForSeconds (0.5f);
				beastdream.gameObject.SetActive (true);
				//白煙発生

				yield return new WaitForSeconds (0.5f);
				up_bakushadow.SetActive (true);	//煙だけのバク
				beastbakushadow.SetActive (false);	//のび〜のバク
				beastbaku.SetActive (true);	//光ったバク

				yield return new WaitForSeconds (1.5f);
				BakuChange ();
			}


		} else {
			yield return new WaitForSeconds (3f);
			ui.tool.move.obj.SetActive (true);
		}
			
		// Both branches end here: the tools come back, the music box sound stops, the BGM resumes
		// and the note tween reverses.
		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);

		AudioController.Stop ("orgel", 1f);
		AudioController.UnpauseCategory ("BGM", 0f);
		onpu.PlayReverse ();

	}


	//----------------------------------------
	//	寝室の鏡
	//----------------------------------------
	public void OnMirrorSt06() {
		UpscreenShow ("Up_Mirror", "upscreen" , true);

		// The mirror close-up opens on every tap; the beast sequence runs only the first time.
		if (!isbeastlook) {
			AudioController.Play ("water");
			ui.tool.top.obj.SetActive (false);
			ui.tool.action.obj.SetActive (false);
			up_screen.blocker.SetActive (true);
		
			StartCoroutine (IBeastEnccount ());
		}
	}
	IEnumerator IBeastEnccount(){

		yield return new WaitForSeconds (0.5f);
		beast01.PlayForward ();

		yield return new WaitForSeconds (1.2f);
		// Setting isbeastlook decides which branch IOrgelAfter takes when the music box plays.
		isbeastlook = true;
		TextShow ("ステージ06セリフ", 4);

		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);

	}


	//撒く
	public void OnUpMirrorAroma() {
		if (item.item_state.Contains ("item_aroma_u")) {
			AudioController.Play ("picho");

			ItemUse ("item_aroma");
			backAroma.SetActive (true);
			up_aromasmoke.SetActive (true);
			isaroma = true;

			//すでに眠っていたら
			if (issleep) {
				ui.tool.top.obj.SetActive (false);
				ui.tool.action.obj.SetActive (false);
				up_screen.blocker.SetActive (true);

				StartCoroutine (IBaku ());
			}

		} else {
			TextShow ("共通セリフ", 41);
		}
	}
	/// <summary>
	/// This is the aroma-after-sleep path. It shows the smoke, hides the stretching baku, shows the
	/// glowing one, then calls BakuChange after 2.5 s.
	/// </summary>
	IEnumerator IBaku(){

		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("magic2");
		beastdream.gameObject.SetActive (true);
		//白煙発生

		yield return new WaitForSeconds (0.5f);
		AudioController.Play ("magic1");
		up_bakushadow.SetActive (true);	//煙だけのバク
		beastbakushadow.SetActive (false);	//のび〜のバク
		beastbaku.SetActive (true);	//光ったバク

		yield return new WaitForSeconds (1.5f);
		BakuChange ();

		ui.tool.top.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.blocker.SetActive (false);
	}

	//寝て起こすルートにもつかうため
	void BakuChange(){
		UpscreenClose (true);
		UpscreenShow ("Up_Text" , "upscreen"  , false);
		//バク登場
		TextShow ("ステージ06セリフ", 16);
	}



	//----------------------------------------
	//	ベスト
	//----------------------------------------
	public void OnBeastSt06() {
		// This moves bakucnt from 0 to 1, which lets BackBtnAction start the last two steps.
		bakucnt++;

		beastbaku.SetActive (false);

		UpscreenShow ( "Up_Text" , "upscreen"  , false);
		TextShow ("ステージ06セリフ", 19);
	}


	//----------------------------------------
	//	温度計
	//----------------------------------------
	public void OnThermoMeter(){
		UpscreenShow ("Up_Thermometer" , "upscreen" , true);
	}


	//----------------------------------------
	//	温度計点
	//----------------------------------------
	public void OnMeterMark(){
		UpscreenShow ("Up_Thermometer_Mark" , "upscreen" , true);
	}
	

	//----------------------------------------
	//	オブジェクト
	//----------------------------------------
	public GameObject	item_flyer;
	public GameObject	item_pot;

	public GameObject backAroma;

	//night_orgel	置いてあるオルゴール
	public GameObject	nightorgel;

	public GameObject	beastbakushadow;
	public GameObject	beastbaku;

	public GameObject vineback;


	//鉢スクリーン
	public GameObject up_itempot;

	//雪のボタン切り替え
	public GameObject up_snowon;
	public GameObject up_snowoff;
	//グローブ周り
	public GameObject up_globesnow01;
	public GameObject up_globesnow02;
	public GameObject up_globelight;

	//引出しオープン
	public GameObject up_tableopen;
	//アロマオイルアイテム
	public GameObject up_itemaromaoil;
	//スノーグローブ盤面切り替え
	public GameObject up_metersnow;
	public GameObject up_metersun;
	public GameObject up_metermarksnow;
	public GameObject up_metersnowup;


	//オルゴール関係ビジュアル
	public GameObject up_itemorgel;
	public GameObject up_bakushadow;
	public GameObject up_aromasmoke;
	public GameObject	up_orgelput;

	//スノーグローブけーふぇくと
	public GameObject scr_snow;

	public GameObject loftorgel;

	//マンドラエフェクト
	public TweenScale	mandravine01;
	public TweenScale	mandravine02;
	public TweenScale	mandravine03;
	public TweenAlpha	mandrawater;
	//音符
	public TweenAlpha	onpu;

	//卵切替え
	public GameObject eggtop;
	public GameObject eggopen;

	public TweenAlpha	egglight;
	public TweenRotation	eggstick;

	/// <summary>
	/// This is set once at the end of IEggModo and never cleared.
	/// </summary>
	bool	iseggmodo;
	bool	iseggopen;

	//獣切替え
	public TweenAlpha	beast01;
	public TweenAlpha	beast02;
	public TweenAlpha	beastdream;


	//蔓処理
	int vinecnt;
	//バク処理
	int bakucnt;
	/// <summary>
	/// This goes 0 to 1 in TableInputAfter, then 1 to 2 in BackBtnAction.
	/// </summary>
	int inpcnt;

	/// <summary>
	/// This is set by IMandraWater and changes the door tap from the close-up to a move.
	/// </summary>
	bool isnightroom;
	//スノーグローブ切り替え
	bool isglobeon;
	bool istableinput;
	bool istableopen;
	bool isaroma;
	bool isbeastlook;
	bool isorgelput;
	/// <summary>
	/// This is set when the beast falls asleep in IOrgelAfter. It blocks replaying the music box
	/// and lets aroma start IBaku right away.
	/// </summary>
	bool issleep;

	//ステージスタートフラグ
	bool isstart;
}
