/*
 * Each test plays one scene outside the stages, or one class, through the SceneTest helpers and
 * checks where it ends. The check may be the active scene, shown objects, PlayerPrefs values, or
 * lines written to the console. Console text is caught with Output, which makes both the address
 * printed by the OpenURL stub and the ad request line visible. The private contact handlers of
 * UnityPhysicsTrigger are reached by reflection and called by hand.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>The opening, the stage select, the ending, the points and the contact trigger, one test each.</summary>
public class SceneFlowTests : SceneTest {
	[Fact]
	public void Openning_TellsTheStoryAndLoadsStage01() {
		Load("Openning");
		Openning opening = Find<Openning>();
		// The scene's change fade covers the screen at 1.
		opening.fadechange.to = 1f;
		Play(@"
			wait 7
			OnBtn01
			wait 4.5
			OnBtn02
			wait 2.5
			OnBtn03
			wait 2.5
			OnBtn03
			wait 2.5
			OnBtn03
			wait 2.5
			OnBtn04
			wait 3
			OnBtn04
			wait 2.5
			OnBtn05
			wait 2.5
			OnBtn05
			wait 9");
		// The change fade must be back at 0 before OnBtn06 and its 3.5 second wait lead to
		// Stage01.
		Assert.Equal(0f, opening.fadechange.value);
		Play("OnBtn06\nwait 3.5");
		Assert.Equal("Stage01", Scene);
	}

	[Fact]
	public void OpeningManager_MovesToScreen01ThenLoadsStage01OnTwoBackPresses() {
		OpeningManager mana = Start<OpeningManager>("OpeningManager");
		Assert.Equal(Line("オープニングセリフ", 0), Shown(mana));
		mana.BackBtnAction();
		Assert.Equal(1, mana.screen.now_screen);
		Engine.Advance(2f);
		Assert.Equal(Line("オープニングセリフ", 5), Shown(mana));
		mana.BackBtnAction();
		Engine.Advance(1f);
		Assert.Equal("Stage01", Scene);
	}

	[Fact]
	public void SelectManager_OpensClearedEntriesAndLoadsTheTappedStage() {
		// The flag is set before the load so that it is already there when SelectManager starts.
		PlayerPrefs.SetInt("ClearStage2", 1);
		Load("StageSelect");
		SelectManager select = Find<SelectManager>();
		// These entries are first set to the wrong states, so the checks show SelectManager
		// setting them rather than the scene. One frame then runs its Start.
		select.clears[1].SetActive(false);
		select.clears[2].SetActive(false);
		select.stagecols[2].enabled = false;
		select.stagecols[3].enabled = false;
		Engine.Advance(Frame);
		// With only ClearStage2 at 1, clears[1] and the entry at index 2 open, while index 3 stays
		// gray and closed.
		Assert.True(select.stagecols[2].enabled);
		Assert.False(select.grays[2].activeSelf);
		Assert.True(select.grays[3].activeSelf);
		Assert.False(select.stagecols[3].enabled);
		Assert.True(select.clears[1].activeSelf);
		Assert.False(select.clears[2].activeSelf);
		Play("OnStageBtn Stage03\nwait 0.1");
		Assert.Equal("Stage03", Scene);
	}

	[Fact]
	public void SelectManager_HomeLoadsTitle() {
		Load("StageSelect");
		Play("wait 0.1\nOnHomeBtn\nwait 0.1");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void SelectManager_AsksForTheAdOnlyWhenTheSceneHasOne() {
		Load("NoScene");
		string with_ad = Output(() => {
			// SelectManager is put beside an AdInterstitial by hand. The StageSelect scene loaded
			// next is the case without one.
			Engine.Build(null, typeof(AdInterstitial), typeof(SelectManager));
			Engine.Advance(Frame);
		});
		string without_ad = Output(() => {
			Load("StageSelect");
			Engine.Advance(Frame);
		});
		Assert.Contains("ad: stage select", with_ad);
		Assert.DoesNotContain("ad: stage select", without_ad);
	}

	[Fact]
	public void Ending_ReachesTheResultOpensTheLinkAndGoesHome() {
		Load("Ending");
		// After three OnBtn01 presses, OnBtn02 is pressed 16 times with a 2.5 second wait after
		// each, before OnBtn03.
		Play("wait 7\nOnBtn01\nwait 2.5\nOnBtn01\nwait 3\nOnBtn01\nwait 4\n" + string.Concat(Enumerable.Repeat("OnBtn02\nwait 2.5\n", 16)) + "wait 5\nOnBtn03\nwait 5");
		Assert.True(Obj("resultback").activeSelf);
		Assert.False(Obj("resultblock").activeSelf);
		// Only the open url prefix is checked, since the OpenURL stub prints the address instead
		// of opening it.
		Assert.Contains("open url: https://", Output(() => Play("OnLineFriends")));
		Play("OnHome\nwait 3.5");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void PointManager_AddsTheStartingGrantEachCallAndChangesAdd() {
		PointManager points = Start<PointManager>("PointManager");
		// PlayerPrefs start empty, and two calls give 20, so each call adds 10 by default. Setting
		// Init_Point to 3 makes the next call add 3, and 23 minus 5 gives 18.
		points.InitPoint();
		points.InitPoint();
		Assert.Equal(20, PlayerPrefs.GetInt("Point"));
		PlayerPrefs.SetInt("Init_Point", 3);
		points.InitPoint();
		points.Change(-5);
		Assert.Equal(18, PlayerPrefs.GetInt("Point"));
	}

	[Fact]
	public void UnityPhysicsTrigger_FiresTheEventOfThatKindForATargetOnly() {
		UnityPhysicsTrigger trigger = Start<UnityPhysicsTrigger>("UnityPhysicsTrigger");
		string fired = "";
		foreach (string kind in new[] { "Enter", "Stay", "Exit" }) {
			UnityEvent e = (UnityEvent)typeof(UnityPhysicsTrigger).GetField(kind + "_Event", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trigger);
			e.AddListener(() => fired += kind + ";");
		}
		// target3 and target0 are accepted and stranger is not, so Stay never fires. The last
		// accepted name is kept in object_name.
		Contact(trigger, "OnCollisionEnter", new Collision(new GameObject("target3").transform));
		Contact(trigger, "OnCollisionStay", new Collision(new GameObject("stranger").transform));
		Contact(trigger, "OnTriggerExit", new GameObject("target0").AddComponent<Collider>());
		Assert.Equal("Enter;Exit;", fired);
		Assert.Equal("target0", trigger.object_name);
	}

	// The engine's physics would send these messages on a contact.
	static void Contact(UnityPhysicsTrigger trigger, string message, object other) {
		// The handlers are private, so they are looked up by name and invoked with the single
		// argument each takes.
		typeof(UnityPhysicsTrigger).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trigger, new[] { other });
	}
}
