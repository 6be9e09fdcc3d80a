/*
 * Each test starts a stage scene through the SceneTest helpers and drives one game class, either
 * by direct calls or by commands given to Play. It then asserts the state the class should reach.
 * The rules covered are item boxes, screen swaps, the back button, the code inputs of stages 02,
 * 03 and 06, the fire, the candy order, poker rounds and the stage 04 retry. SceneTest clears
 * PlayerPrefs for every test and reloads the scene, so no test depends on another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths the stages rest on.</summary>
public class RuleTests : SceneTest {
	[Fact]
	public void ItemManager_FillsTheFirstEmptyBoxAndClearsOnlyTheFirstBoxOfAName() {
		ItemManager item = Start<Manager02>("Stage02").item;
		item.ItemEnable("a");
		item.ItemEnable("b");
		// The second a lands in the third box because the first two are taken. ItemDisable then
		// empties only the first a, giving none, b, a, none.
		item.ItemEnable("a", false);
		item.ItemDisable("a");
		Assert.Equal(new[] { "none", "b", "a", "none" }, item.box_state.Take(4));
		Assert.False(item.item_sprite[0].enabled);
		Assert.False(item.item_box[0].GetComponent<Collider2D>().enabled);
		// The freed first box is the first empty one again, so c goes there. With the second
		// argument left out, the new item is also selected, as c_use shows.
		item.ItemEnable("c");
		Assert.Equal("c", item.box_state[0]);
		Assert.Equal("c", item.item_sprite[0].spriteName);
		Assert.Equal("c_use", item.item_state);
	}

	[Fact]
	public void ItemManager_TapsOnOneBoxCycleUseUpNoneAndNamedStatesForceTheirs() {
		ItemManager item = Start<Manager02>("Stage02").item;
		item.ItemEnable("a", false);
		item.ItemEnable("b", false);
		string[] states = new string[6];
		// Three taps on the box holding b cycle through b_use, b_up and then the empty state. The
		// named calls on box 0 that follow set a_up, a_use and empty no matter which state came
		// before.
		item.ChangeItemState(1);
		states[0] = item.item_state;
		item.ChangeItemState(1);
		states[1] = item.item_state;
		item.ChangeItemState(1);
		states[2] = item.item_state;
		item.ChangeItemState(0, "up");
		states[3] = item.item_state;
		item.ChangeItemState(0, "use");
		states[4] = item.item_state;
		item.ChangeItemState(0, "none");
		states[5] = item.item_state;
		Assert.Equal(new[] { "b_use", "b_up", "", "a_up", "a_use", "" }, states);
	}

	[Fact]
	public void ScreenManager_PutsTheNewScreenAtTheCentreAndTheOldWhereTheNewWas() {
		ScreenManager screen = Start<Manager02>("Stage02").screen;
		Vector3 centre = screen.screen_set[0].transform.localPosition;
		Vector3 third = screen.screen_set[3].transform.localPosition;
		// The move swaps places: Screen_03 takes the centre position that screen 0 held, and
		// screen 0 takes the old position of Screen_03.
		screen.ScreenMove("Screen_03");
		Assert.Equal(centre, screen.screen_set[3].transform.localPosition);
		Assert.Equal(third, screen.screen_set[0].transform.localPosition);
		// The move to Screen_09 is expected to leave now_screen at 3 and prev_screen at 0, as the
		// move to Screen_03 set them.
		screen.ScreenMove("Screen_09");
		Assert.Equal(3, screen.now_screen);
		Assert.Equal(0, screen.prev_screen);
	}

	[Fact]
	public void GameManager_BackClosesATextAndThePopUpUnderItButStepsCloseUpsOneByOne() {
		Manager02 mana = Start<Manager02>("Stage02");
		mana.OnDeskScr01();
		mana.OnPost();
		mana.UpscreenShow("Up_Text", "upscreen", false);
		mana.TextShow("共通セリフ", 0);
		// The blocker is raised by hand so the test can see that the same back press lowers it.
		mana.up_screen.blocker.SetActive(true);
		// One press closes both the text and the Up_Text pop-up under it, leaving the Up_Post
		// close-up open.
		mana.BackBtnAction();
		Assert.Null(Shown(mana));
		Assert.False(mana.up_screen.blocker.activeSelf);
		Assert.False(Obj("Up_Text").activeSelf);
		Assert.Equal("Up_Post", mana.up_screen.now_up);
		mana.TextShow("共通セリフ", 0);
		// With no pop-up under the text, the press closes only the text and Up_Post stays.
		mana.BackBtnAction();
		Assert.Equal("Up_Post", mana.up_screen.now_up);
		// Close-ups step back one at a time, from Up_Post to Up_DeskScr01. The move button stays
		// hidden until the last close-up shuts, and then it returns together with the book button.
		mana.BackBtnAction();
		Assert.Equal("Up_DeskScr01", mana.up_screen.now_up);
		Assert.True(Obj("Up_DeskScr01").activeSelf);
		Assert.False(mana.ui.tool.move.obj.activeSelf);
		mana.BackBtnAction();
		Assert.Equal("", mana.up_screen.now_up);
		Assert.True(mana.ui.tool.move.obj.activeSelf);
		Assert.True(mana.ui.magic.bookbtn.activeSelf);
	}

	[Fact]
	public void GameManager_UpscreenCloseBringsTheMoveButtonBackUnlessAnEventSetsTheTools() {
		Manager02 mana = Start<Manager02>("Stage02");
		mana.OnDeskScr01();
		mana.OnPost();
		// With true the close-up shuts but the move button stays hidden. With false, further down,
		// the move button comes back.
		mana.UpscreenClose(true);
		Assert.Equal("", mana.up_screen.now_up);
		Assert.False(Obj("Up_Post").activeSelf);
		Assert.False(mana.ui.tool.move.obj.activeSelf);
		mana.OnPost();
		mana.UpscreenClose(false);
		Assert.True(mana.ui.tool.move.obj.activeSelf);
	}

	[Fact]
	public void GameManager_ATapOnAnItemBoxSelectsItAndASecondTapShowsItsCloseUp() {
		Manager02 mana = Start<Manager02>("Stage02");
		mana.ItemGet("item_stone", false);
		// Box 1 is still empty because the stone went to box 0, so this tap leaves the state
		// unchanged.
		Play("tap item_box1");
		Assert.Equal("", mana.item.item_state);
		Play("tap item_box0");
		Assert.Equal("item_stone_use", mana.item.item_state);
		Assert.Equal("", mana.up_screen.now_up);
		// A second tap on the selected box turns use into up and opens a close-up named after the
		// item.
		Play("tap item_box0");
		Assert.Equal("item_stone_up", mana.item.item_state);
		Assert.Equal("item_stone", mana.up_screen.now_up);
	}

	[Fact]
	public void InputSt02_AWrongCodeShowsTheLineAndStartsTheEntryAgain() {
		Manager02 mana = Start<Manager02>("Stage02");
		// No reset is played between the two entries. The wrong code must clear the entry by
		// itself, or the next four presses would add to it.
		Play("InputSt02.OnBtn 4\nInputSt02.OnBtn 1\nInputSt02.OnBtn 2\nInputSt02.OnBtn 3");
		Assert.Equal(Line("共通セリフ", 2), Shown(mana));
		Play("InputSt02.OnBtn 4\nInputSt02.OnBtn 1\nInputSt02.OnBtn 3\nInputSt02.OnBtn 2");
		Assert.Equal(Line("ステージ02セリフ", 15), Shown(mana));
	}

	[Fact]
	public void InputSt03_AWrongCodeLocksTheButtonsUntilTheMarksFadeBack() {
		Manager03 mana = Start<Manager03>("Stage03");
		InputSt03 input = Find<InputSt03>();
		// A 0.3 second wait follows each press, as in the Stage03 walkthrough, where 0 1 0 3 is
		// the right code.
		Play(string.Concat(new[] { 0, 1, 0, 2 }.Select(num => "InputSt03.OnBtn " + num + "\nwait 0.3\n")));
		Assert.Equal(Line("共通セリフ", 2), Shown(mana));
		Assert.False(mana.ui.tool.action.obj.activeSelf);
		Assert.False(input.btncols[0].enabled);
		// 1.6 seconds covers the fade of the marks. Before it ends, the action button and the
		// button colliders stay off.
		Engine.Advance(1.6f);
		Assert.True(mana.ui.tool.action.obj.activeSelf);
		Assert.True(input.btncols[0].enabled);
	}

	[Fact]
	public void LockInputSt06_AWrongOrTooShortCodeResetsTheButtons() {
		Manager06 mana = Start<Manager06>("Stage06");
		LockInputSt06 input = Find<LockInputSt06>();
		foreach (string code in new[] { "2 5 3 8", "2 3 8" }) {
			// Back closes any text left by the previous try before a new code is entered.
			mana.BackBtnAction();
			Play(string.Concat(code.Split(' ').Select(num => "LockInputSt06.OnBtn " + num + "\n")) + "wait 0.3");
			Assert.Equal(Line("共通セリフ", 2), Shown(mana));
			// The reset is seen on btns[2], hidden again, and on btncols 2 and 8, enabled again.
			Assert.False(input.btns[2].activeSelf);
			Assert.True(input.btncols[2].enabled);
			Assert.True(input.btncols[8].enabled);
		}
		mana.BackBtnAction();
		Play("LockInputSt06.OnBtn 2\nLockInputSt06.OnBtn 3\nLockInputSt06.OnBtn 5\nLockInputSt06.OnBtn 8\nwait 0.3");
		Assert.Equal(Line("共通セリフ", 48), Shown(mana));
	}

	[Fact]
	public void OnFireDragon_TheScreenBlockerComesDownWhenTheFireEnds() {
		foreach (string stage in new[] { "Stage02", "Stage03", "Stage04", "Stage05" }) {
			GameManager mana = Start<GameManager>(stage);
			// Down at first, as the scenes have it.
			mana.screen.blocker.SetActive(false);
			// 1.6 seconds is enough for the fire to end in every stage listed.
			Play("OnFireDragon\nwait 1.6");
			Assert.False(mana.screen.blocker.activeSelf, stage);
		}
		Manager02 mana02 = Start<Manager02>("Stage02");
		mana02.screen.blocker.SetActive(false);
		// In Stage02 the fire also follows picking up the firewood, and the item_firewoodo_fire
		// close-up is expected to be open afterwards.
		Play("OnItemFireWood\nBackBtnAction\nOnFireDragon\nwait 1.6");
		Assert.False(mana02.screen.blocker.activeSelf);
		Assert.Equal("item_firewoodo_fire", mana02.up_screen.now_up);
	}

	/// <summary>
	/// Turns a space-separated order into commands, with a longer wait after 2. For example, "2 0"
	/// gives OnCandyMake 2, wait 2.2, OnCandyMake 0, wait 1.3.
	/// </summary>
	static string Candy(string order) {
		return string.Concat(order.Split(' ').Select(num => "OnCandyMake " + num + "\nwait " + (num == "2" ? "2.2" : "1.3") + "\n"));
	}

	[Fact]
	public void MakeCandyInput_AWrongOrderFailsAndTheRightOrderThenMakesTheCandy() {
		Manager04 mana = Start<Manager04>("Stage04");
		mana.OnKitchenBowl();
		Play(Candy("2 1 0 1 0 0 1 2"));
		Assert.Equal("Up_Text", mana.up_screen.now_up);
		Assert.Equal(Line("ステージ04セリフ", 21), Shown(mana));
		// The failure text must leave the blocker down, so the back press can still reach the
		// player.
		Assert.False(mana.up_screen.blocker.activeSelf);
		mana.BackBtnAction();
		// The second try uses the order from the Stage04 walkthrough.
		Play(Candy("2 0 1 1 0 0 1 2"));
		Assert.Equal(Line("ステージ04セリフ", 23), Shown(mana));
	}

	[Fact]
	public void PokerSt05_ALostGameStartsTheHandAndTheRoundsAgain() {
		Manager05 mana = Start<Manager05>("Stage05");
		PokerSt05 poker = Find<PokerSt05>();
		// This opening run comes before each game, as in the Stage05 walkthrough.
		string open = "OnPoker\nBackBtnAction\nBackBtnAction\n";
		// {0} and {1} are the two card indices of one round. string.Format(round, 0, 1) gives
		// OnCard 0, OnCard 1, OnOkBtn and a 1.6 second wait.
		string round = "PokerSt05.OnCard {0}\nPokerSt05.OnCard {1}\nPokerSt05.OnOkBtn\nwait 1.6\n";
		Play(open + string.Format(round, 0, 1) + string.Format(round, 0, 1) + string.Format(round, 0, 1));
		Assert.Equal(Line("ステージ05セリフ", 14), Shown(mana));
		// After the loss the starting hand is dealt again: card 0 shows card_6 and card 1 shows
		// card_1.
		Assert.Equal("card_6", poker.cards[0].GetComponent<UISprite>().spriteName);
		Assert.Equal("card_1", poker.cards[1].GetComponent<UISprite>().spriteName);
		// Back closes the loss text, and the winning rounds from the Stage05 walkthrough follow.
		Play("BackBtnAction\n" + open + string.Format(round, 0, 2) + string.Format(round, 3, 4) + string.Format(round, 0, 4));
		Assert.Equal(Line("ステージ05セリフ", 16), Shown(mana));
	}

	[Fact]
	public void Manager04_AWrongCandyLetsThePlayerTakeANewBaseCandyAndTryAgain() {
		Manager04 mana = Start<Manager04>("Stage04");
		// Spell 0 is opened where the Stage04 walkthrough opens spell 1, so the candy given to the
		// beast is the wrong one.
		Play("OnItemCandy\nBackBtnAction\nOnUpSpellOpen 0\nwait 4.5\nBackBtnAction\nOnBeastSt04");
		Assert.Equal(Line("ステージ04セリフ", 33), Shown(mana));
		mana.BackBtnAction();
		Assert.True(mana.beastcol.enabled);
		Assert.True(mana.beastbefore.activeSelf);
		Assert.Equal("none", mana.item.box_state[0]);
		// Once the wrong candy is gone from box 0, the base candy can be taken again into that
		// box.
		mana.OnItemCandy();
		Assert.Equal("item_candy0", mana.item.box_state[0]);
	}
}
