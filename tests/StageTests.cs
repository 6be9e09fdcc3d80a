/*
 * Each test loads a stage, plays its whole walkthrough as host commands, and expects the stage
 * select scene with ClearStage and the stage number set to 1. A command line is a handler name
 * with its arguments, a tap on a named object, or a wait in seconds that lets timed steps and
 * tweens run. The codes and orders entered here are the right answers that RuleTests compares its
 * wrong ones against.
 */
using UnityEngine;
using Xunit;

/// <summary>Each stage played from its Start through its own handlers to the stage select.</summary>
public class StageTests : SceneTest {
	static void Clears(string stage, int number, string walkthrough) {
		Load(stage);
		// wait 0.1 lets the stage's Start run before the first command, and the closing wait 3
		// covers the load of the stage select. PlayerPrefs are cleared for each test, so the flag
		// can only come from this run.
		Play("wait 0.1\n" + walkthrough + "\nwait 3");
		Assert.Equal("StageSelect", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("ClearStage" + number));
	}

	[Fact]
	public void Stage02() {
		// The bird code is 4 1 3 2. Item boxes 1 and 2 are tapped to select their items before
		// OnUpFirePlace and OnUpSoup use them.
		Clears("Stage02", 2, @"
			MgicCloseEvent
			BackBtnAction
			OnEgg 0
			BackBtnAction
			OnEgg 1
			BackBtnAction
			OnEgg 2
			BackBtnAction
			OnEgg 3
			BackBtnAction
			OnDeskScr01St01
			OnUpDeskBox
			OnItemStone
			BackBtnAction
			BackBtnAction
			OnUpBirdInputObj
			OnUpBirdEye
			wait 3.5
			OnUpBirdInputObj
			InputSt02.OnBtn 4
			InputSt02.OnBtn 1
			InputSt02.OnBtn 3
			InputSt02.OnBtn 2
			BackBtnAction
			wait 3
			BackBtnAction
			OnItemFireWood
			BackBtnAction
			OnFireDragon
			wait 2
			BackBtnAction
			OnRecipeSt02
			BackBtnAction
			BackBtnAction
			OnItemHerb
			BackBtnAction
			tap item_box1
			OnUpFirePlace
			wait 2
			tap item_box2
			OnUpSoup
			wait 6
			BackBtnAction
			OnBeastSt02
			BackBtnAction");
	}

	[Fact]
	public void Stage03() {
		// The post code 0 1 0 3 is entered with a 0.3 second wait after each press.
		Clears("Stage03", 3, @"
			MgicCloseEvent
			BackBtnAction
			OnItemSpice
			BackBtnAction
			OnUpGargoyleSt03
			BackBtnAction
			OnUpGargoyleSt03
			wait 1.5
			BackBtnAction
			OnDoorScr03St03
			BackBtnAction
			OnUpScr03Door
			BackBtnAction
			OnPostSt03
			BackBtnAction
			OnUpPostSt03
			InputSt03.OnBtn 0
			wait 0.3
			InputSt03.OnBtn 1
			wait 0.3
			InputSt03.OnBtn 0
			wait 0.3
			InputSt03.OnBtn 3
			wait 0.3
			BackBtnAction
			wait 1.5
			OnOrder
			BackBtnAction
			OrderInputOK
			BackBtnAction
			wait 2
			OnItemIceGrass
			BackBtnAction
			OnUpBalanceRight
			wait 7
			BackBtnAction
			BackBtnAction");
	}

	[Fact]
	public void Stage04() {
		// The candy order 2 0 1 1 0 0 1 2 is written out with the same waits the Candy helper in
		// RuleTests builds, and spell 1 is opened.
		Clears("Stage04", 4, @"
			MgicCloseEvent
			BackBtnAction
			OnItemCupAfter
			BackBtnAction
			OnItemKeySt04
			BackBtnAction
			OnScr05DoorSt04
			BackBtnAction
			OnUpScr05Door
			BackBtnAction
			wait 0.5
			BackBtnAction
			OnItemBookMark
			BackBtnAction
			OnMaficaltoolBookSt04
			BackBtnAction
			OnUpMaficaltoolBookSt04
			BackBtnAction
			OnUpDummyPageSt04
			wait 4.5
			BackBtnAction
			BackBtnAction
			BackBtnAction
			tap item_box0
			OnUpMakimodoSt04
			OnUpMakimodoSt04
			wait 3.5
			OnUpMakimodoSt04
			BackBtnAction
			OnItemPowder
			BackBtnAction
			tap item_box0
			OnUpSoup
			BackBtnAction
			OnKitchenBowlSt04
			OnCandyMake 2
			wait 2.2
			OnCandyMake 0
			wait 1.3
			OnCandyMake 1
			wait 1.3
			OnCandyMake 1
			wait 1.3
			OnCandyMake 0
			wait 1.3
			OnCandyMake 0
			wait 1.3
			OnCandyMake 1
			wait 1.3
			OnCandyMake 2
			wait 2.2
			BackBtnAction
			BackBtnAction
			OnItemCandy
			BackBtnAction
			OnSpellBookSt04
			BackBtnAction
			OnUpSpellBookSt04
			OnUpSpellOpen 1
			wait 4.5
			BackBtnAction
			BackBtnAction
			BackBtnAction
			OnBeastSt04
			BackBtnAction
			wait 2.5
			BackBtnAction");
	}

	// RealKeyTweenAfter and DragonSleepAfter are what the scene's tweens call when they end.
	[Fact]
	public void Stage05() {
		// The three winning poker rounds are followed by five SwipeBag calls.
		Clears("Stage05", 5, @"
			MgicCloseEvent
			BackBtnAction
			OnPoker
			BackBtnAction
			BackBtnAction
			PokerSt05.OnCard 0
			PokerSt05.OnCard 2
			PokerSt05.OnOkBtn
			wait 1.6
			PokerSt05.OnCard 3
			PokerSt05.OnCard 4
			PokerSt05.OnOkBtn
			wait 1.6
			PokerSt05.OnCard 0
			PokerSt05.OnCard 4
			PokerSt05.OnOkBtn
			wait 1.6
			BackBtnAction
			wait 0.6
			RealKeyTweenAfter
			OnItemKey
			BackBtnAction
			BackBtnAction
			OnScr01ShelfSt05
			OnUpScr01ShelfBtmSt05
			BackBtnAction
			OnUpScr01ShelfBtmSt05
			OnItemAngerBag
			BackBtnAction
			SwipeBag
			SwipeBag
			SwipeBag
			SwipeBag
			SwipeBag
			OnItemSpring
			BackBtnAction
			OnItemEyeDrop
			BackBtnAction
			tap item_box2
			OnUpItemEyeDrop
			BackBtnAction
			tap item_box1
			OnUpLoftBoxSt05
			wait 3.5
			BackBtnAction
			DragonSleepAfter
			OnBeastSt05
			BackBtnAction");
	}

	[Fact]
	public void Stage06() {
		// The drawer code 2 3 5 8 is entered, followed by a 0.3 second wait.
		Clears("Stage06", 6, @"
			MgicCloseEvent
			BackBtnAction
			OnItemPot
			BackBtnAction
			OnUpLibraryFire
			BackBtnAction
			OnNightDoor
			BackBtnAction
			OnUpNightDoorPlant
			wait 2.5
			OnUpNightTableDrawer
			LockInputSt06.OnBtn 2
			LockInputSt06.OnBtn 3
			LockInputSt06.OnBtn 5
			LockInputSt06.OnBtn 8
			wait 0.3
			BackBtnAction
			wait 1
			OnItemAromaOil
			BackBtnAction
			BackBtnAction
			OnItemOrgel
			BackBtnAction
			OnMirrorSt06
			wait 2
			BackBtnAction
			tap item_box0
			OnUpMirrorAroma
			BackBtnAction
			tap item_box1
			OnUpNightTable
			OnUpNightTable
			wait 5
			BackBtnAction
			OnBeastSt06
			BackBtnAction
			BackBtnAction");
	}

	[Fact]
	public void Stage07() {
		// This is the shortest walkthrough, and none of its handlers take arguments.
		Clears("Stage07", 7, @"
			MgicCloseEvent
			BackBtnAction
			OnItemPen
			BackBtnAction
			OnScr05Move
			wait 3.5
			BackBtnAction
			OnLibraryDeskPaper
			OnUpLibraryPaper
			DictionaryLockerFlower
			wait 3
			BackBtnAction
			BackBtnAction
			InputLockerFlower
			LockerInputOk
			BackBtnAction
			BackBtnAction
			OnUpSnowGlobeSwitch
			wait 3
			BackBtnAction
			OnUpMirror
			wait 3.5
			BackBtnAction
			BackBtnAction
			OnUpSnowGlobeSwitch
			wait 6
			BackBtnAction
			BackBtnAction");
	}
}
