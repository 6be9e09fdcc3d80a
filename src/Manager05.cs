/*
 * Runs one puzzle stage. Public handlers react to player taps, switch GameObjects on and off, give
 * or use inventory items through the GameManager base, and show dialogue lines by sheet name and
 * index. Progress is kept in private counters and flags, so actions must come in order: the shelf
 * key unlocks the lower shelf, the spring must be taken before the eye drops, and the loft box
 * sequence depends on whether the eye drops were already used. The poker callbacks advance
 * jokercnt and wincnt, and BackBtnAction reads these to open the card screen or reveal the real
 * key. Timed sequences run as coroutines that hide the toolbars and raise a blocker, then restore
 * them when they finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Manager05 : GameManager
{
    public GameObject up_itembag;
    public GameObject up_shelfbtmclose;
    public GameObject up_shelfbtmopen;
    public GameObject up_bagmouse;
    public GameObject up_itemspring;
    public GameObject up_itemeyedrop;
    public GameObject up_boxspring;
    public GameObject backspring;
    public GameObject beastst05;
    public GameObject beastfire;
    public GameObject jokerkey;
    public GameObject realkey;

    public TweenAlpha dragonwake;
    public TweenAlpha dragonsleep;
    public TweenAlpha jokerafter;
    public TweenAlpha bageye;
    public TweenAlpha bagclose;
    public TweenAlpha orgelnote;
    public TweenPosition bagleft;
    public TweenPosition bagright;
    public PokerSt05 pokerscr;

    /// <summary>
    /// Counts swipes on the bag, capped at 5. The fifth swipe opens it.
    /// </summary>
    private int bagcnt;
    /// <summary>
    /// Rises to 1 on the first OnPoker call before a win. BackBtnAction moves it to 2 when it opens
    /// the card screen, and IPokerLose resets it to 0.
    /// </summary>
    private int jokercnt;
    /// <summary>
    /// Set to 1 by IPokerAfter. The next back press moves it to 2 and starts IJokerAfter once.
    /// </summary>
    private int wincnt;
    /// <summary>
    /// Incremented by OnBeastSt05. While it equals 1, a back press starts StageClear.
    /// </summary>
    private int beastget;

    private bool ispoker;
    private bool isbtmshelf;
    private bool isbtmopen;
    private bool iseyedrop;
    private bool isdragonsleep;
    private bool isspringuse;
    /// <summary>
    /// Makes the first back press after viewing the joker show a line instead of opening the card
    /// screen.
    /// </summary>
    private bool ispokerfirst;
    private bool iseyeget;
    private bool issprget;
    /// <summary>
    /// Limits the opening dialogue to the first time the magic book closes.
    /// </summary>
    private bool isstart;

    protected override IEnumerator Start()
    {
        // Waits for the base setup to finish before touching the ui toolbars.
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);

        yield return new WaitForSeconds(0.01f);
        UiBookShow();
        AudioController.PlayMusic("bgm");
    }
    public override void MgicCloseEvent()
    {
        base.MgicCloseEvent();
        // Only the first close shows the opening text. Later closes just run the base behaviour.
        if (!isstart)
        {
            isstart = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ05セリフ", 0);
        }
    }
    protected override void StageUpdate()
    {
    }
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string name3d = string.Empty;
        string name2d = string.Empty;

        if (obj3d != null)
        {
            name3d = obj3d.name;
        }

        if (obj2d != null)
        {
            name2d = obj2d.name;
        }
    }
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        if (jokercnt == 1)
        {
            if (!ispokerfirst)
            {
                ispokerfirst = true;
                TextShow("ステージ05セリフ", 10);
            }
            else
            {
                jokercnt++;
                UpscreenShow("Up_Card", "upscreen", true);
                ui.tool.action.obj.SetActive(false);
            }
        }
        if (wincnt == 1)
        {
            wincnt++;
            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            up_screen.blocker.SetActive(true);
            StartCoroutine(IJokerAfter());
        }
        if (beastget == 1)
        {
            StartCoroutine(StageClear());
        }

    }

    /// <summary>
    /// Input stays locked from BackBtnAction until RealKeyTweenAfter runs. Here the key only
    /// becomes visible after 0.5 seconds.
    /// </summary>
    IEnumerator IJokerAfter()
    {
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("pan");
        realkey.SetActive(true);
    }
    /// <summary>
    /// Turns on the real key's collider so it can be tapped, and restores the toolbars and upscreen
    /// blocker hidden in the wincnt branch of BackBtnAction.
    /// </summary>
    public void RealKeyTweenAfter()
    {
        realkey.GetComponent<Collider>().enabled = true;
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.blocker.SetActive(false);
    }

    public void OnPoker()
    {
        UpscreenShow("Up_Joker", "upscreen", true);
        if (!ispoker)
        {
            jokercnt++;
            TextShow("ステージ05セリフ", 5);
        }
        else
        {
            TextShow("ステージ05セリフ", 21);
        }
    }
    /// <summary>
    /// Locks input while IPokerAfter waits 0.5 seconds, sets ispoker, plays the jokerafter tween
    /// and sets wincnt so the next back press reveals the key.
    /// </summary>
    public void PokerWin()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        up_screen.blocker.SetActive(true);
        StartCoroutine(IPokerAfter());
    }

    IEnumerator IPokerAfter()
    {
        yield return new WaitForSeconds(0.5f);
        ispoker = true;
        jokerafter.PlayForward();
        wincnt++;
        UpscreenBack();
        TextShow("ステージ05セリフ", 16);
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.blocker.SetActive(false);
    }

    /// <summary>
    /// IPokerLose sets jokercnt to 0 and calls pokerscr.CardRe, so the joker has to be opened again
    /// before the card screen comes back.
    /// </summary>
    public void PokerLose()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        up_screen.blocker.SetActive(true);
        StartCoroutine(IPokerLose());
    }

    IEnumerator IPokerLose()
    {
        yield return new WaitForSeconds(0.5f);
        jokercnt = 0;
        UpscreenBack();
        TextShow("ステージ05セリフ", 14);
        pokerscr.CardRe();
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.blocker.SetActive(false);
    }
    public void OnItemKey()
    {
        ItemGet("item_key_shelf", true, true);
        // Both key objects are hidden, so whichever one was showing disappears.
        jokerkey.SetActive(false);
        realkey.SetActive(false);
        UpscreenShow("item_key_shelf", "upscreen", false);
        TextShow("获得道具时St05", 0);
    }
    /// <summary>
    /// Each visit shows the lower shelf closed again. isbtmshelf is kept, so an unlocked shelf
    /// stays unlocked.
    /// </summary>
    public void OnScr01ShelfSt05() {
        OnScr01Shelf();
        isbtmopen = false;
        up_shelfbtmclose.SetActive(true);
        up_shelfbtmopen.SetActive(false);
    }

    /// <summary>
    /// Once unlocked, each tap toggles the shelf between open and closed. Before that, a tap while
    /// the key is in item_state uses the key and unlocks the shelf without opening it, so a second
    /// tap is needed to open it.
    /// </summary>
    public void OnUpScr01ShelfBtmSt05()
    {
        if (isbtmshelf)
        {
            if (!isbtmopen)
            {
                AudioController.Play("shelf");
                isbtmopen = true;
                up_shelfbtmclose.SetActive(false);
                up_shelfbtmopen.SetActive(true);
            }
            else
            {
                AudioController.Play("shelf");
                isbtmopen = false;
                up_shelfbtmclose.SetActive(true);
                up_shelfbtmopen.SetActive(false);
            }
        }
        else if (item.item_state.Contains("item_key_shelf"))
        {
            AudioController.Play("open");
            ItemUse("item_key_shelf");
            isbtmshelf = true;
            TextShow("共通セリフ", 48);
        }
    }
    public void OnItemAngerBag()
    {
        ItemGet("item_angerbag_close", true, true);
        up_itembag.SetActive(false);
        UpscreenShow("item_angerbag_close", "upscreen", false);
        TextShow("获得道具时St05", 2);
    }

    /// <summary>
    /// Each swipe tweens both halves 0.2 local units down from where they are now. Setting from to
    /// the current position chains the tweens: y goes 0, -0.2, … -1.0. On the fifth swipe the
    /// halves are hidden, the eye and close tweens play, and the close collider is turned off.
    /// Calls after that do nothing.
    /// </summary>
    public void SwipeBag()
    {
        if (bagcnt < 5)
        {
            bagcnt++;

            bagleft.from = bagleft.transform.localPosition;
            bagleft.to = new Vector3(bagleft.transform.localPosition.x, bagleft.transform.localPosition.y - 0.2f, 0);
            bagleft.ResetToBeginning();
            bagleft.PlayForward();

            bagright.from = bagright.transform.localPosition;
            bagright.to = new Vector3(bagright.transform.localPosition.x, bagright.transform.localPosition.y - 0.2f, 0);
            bagright.ResetToBeginning();
            bagright.PlayForward();

            if (bagcnt == 5)
            {
                bagleft.gameObject.SetActive(false);
                bagright.gameObject.SetActive(false);

                bageye.PlayForward();
                bagclose.PlayForward();
                bagclose.GetComponent<Collider>().enabled = false;

                up_bagmouse.SetActive(true);
            }
        }
    }

    public void OnItemSpring()
    {
        ItemGet("item_spring", true, true);
        up_itemspring.SetActive(false);
        UpscreenShow("item_spring", "upscreen", false);
        TextShow("获得道具时St05", 6);
        // OnItemEyeDrop depends on this flag.
        issprget = true;
    }
    /// <summary>
    /// Does nothing until the spring has been taken. Taking the drops also passes
    /// item_angerbag_close to ItemUse.
    /// </summary>
    public void OnItemEyeDrop()
    {
        if (issprget)
        {
            ItemGet("item_eyedrops", true, true);
            up_itemeyedrop.SetActive(false);
            UpscreenClose(true);
            UpscreenShow("item_eyedrops", "upscreen", false);
            TextShow("获得道具时St05", 4);
            iseyeget = true;
            ItemUse("item_angerbag_close");
        }
    }

    /// <summary>
    /// Runs only once. The iseyedrop flag it sets later decides which sleep sequence the loft box
    /// plays.
    /// </summary>
    public void OnUpItemEyeDrop()
    {
        if (!iseyedrop) {
            AudioController.Play("picho");
            UpscreenClose(true);
            ItemUse("item_eyedrops");
            
            iseyedrop = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ05セリフ", 25);
        }
    }

    public void OnUpLoftBoxSt05()
    {
        if (!isspringuse)
        {
            if (item.item_state.Contains("item_spring_u"))
            {
                AudioController.Play("ton");
                ItemUse("item_spring");
                backspring.SetActive(true);
                isspringuse = true;
                up_boxspring.SetActive(true);

                if (iseyedrop)
                {
                    ui.tool.top.obj.SetActive(false);
                    ui.tool.action.obj.SetActive(false);
                    up_screen.blocker.SetActive(true);
                    StartCoroutine(IDragonSleep());
                }
                else
                {
                    ui.tool.top.obj.SetActive(false);
                    ui.tool.action.obj.SetActive(false);
                    up_screen.blocker.SetActive(true);
                    StartCoroutine(IDoubleSleep());
                }
            }
            else if (!PlayerPrefs.HasKey("安眠"))
            {
                PlayerPrefs.SetString("安眠", "見た");
                TextShow("共通セリフ", 14);
            }
            else
            {
                TextShow("共通セリフ", 62);
            }
        }
        else if(!isdragonsleep)
        {
            if (iseyedrop)
            {
                ui.tool.top.obj.SetActive(false);
                ui.tool.action.obj.SetActive(false);
                up_screen.blocker.SetActive(true);
                StartCoroutine(IDragonSleep());
            }
            else
            {
                ui.tool.top.obj.SetActive(false);
                ui.tool.action.obj.SetActive(false);
                up_screen.blocker.SetActive(true);
                StartCoroutine(IDoubleSleep());
            }
        }
    }
    /// <summary>
    /// The delays total 3 seconds: 1 second, then the music box starts, 0.5 seconds later the
    /// tweens play, and 1.5 seconds after that the BGM resumes. Only the top toolbar and the
    /// upscreen blocker are restored at the end.
    /// </summary>
    IEnumerator IDragonSleep()
    {
        yield return new WaitForSeconds(1.0f);
        AudioController.PauseCategory("BGM", 0f);
        AudioController.Play("spring");
        AudioController.Play("orgel");
        UpscreenClose(true);
        ui.magic.bookbtn.SetActive(false);
        screen.blocker.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        
        orgelnote.PlayForward();
        dragonwake.PlayForward();
        dragonsleep.PlayForward();

        yield return new WaitForSeconds(1.5f);
        AudioController.Stop("orgel", 1f);
        AudioController.Play("sleep");
        AudioController.UnpauseCategory("BGM", 0f);
        // Once this is set, OnFireDragon does nothing and the loft box ignores further taps.
        isdragonsleep = true;
        orgelnote.PlayReverse();
        ui.tool.top.obj.SetActive(true);
        up_screen.blocker.SetActive(false);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ05セリフ", 27);
    }

    IEnumerator IDoubleSleep()
    {
        AudioController.PauseCategory("BGM", 0f);
        AudioController.Play("spring");
        AudioController.Play("orgel");
        yield return StartCoroutine(ui.fade.FadeOut(1f));
        UpscreenClose(false);
        screen.blocker.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        yield return StartCoroutine(ui.fade.FadeIn(1f));
        AudioController.UnpauseCategory("BGM", 0f);
        AudioController.Stop("orgel", 1f);
        ui.tool.top.obj.SetActive(true);
        up_screen.blocker.SetActive(false);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ05セリフ", 23);
    }

    /// <summary>
    /// Makes the sleeping dragon tappable. Its collider stays off until this is called.
    /// </summary>
    public void DragonSleepAfter() {
        dragonsleep.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// The next back press sees beastget equal to 1 and starts StageClear.
    /// </summary>
    public void OnBeastSt05() {
        beastget++;
        dragonsleep.gameObject.SetActive(false);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ05セリフ", 30);
    }
    /// <summary>
    /// Only while the dragon is awake: the beast is swapped for its fire version for 1.2 seconds,
    /// and input is restored 0.3 seconds later, 1.5 seconds in total.
    /// </summary>
    public void OnFireDragon() {
        if (!isdragonsleep) {
            AudioController.Play("fire");
            beastst05.SetActive(false);
            beastfire.SetActive(true);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("共通セリフ", 4);
            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            screen.blocker.SetActive(true);
            StartCoroutine(IFireNon());
        }
    }

    IEnumerator IFireNon() {
        yield return new WaitForSeconds(1.2f);
        beastst05.SetActive(true);
        beastfire.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        screen.blocker.SetActive(false);
    }
}
