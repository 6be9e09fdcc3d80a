/*
 * Runs the opening stage on top of GameManager: after the base setup it shows only the action
 * toolbar, displays the first opening text and starts the insect BGM. Each back-button press then
 * advances opcnt through two steps. Step 1 moves to Screen_01 and shows text entry 5 after 1.5 s;
 * step 2 starts SceneMove to Stage01.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningManager : GameManager {
    private int opcnt;

    protected override IEnumerator Start()
    {
        // Waits for the base Start coroutine to finish so ui is set up before its toolbars are
        // toggled.
        yield return StartCoroutine(base.Start());
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);

        yield return new WaitForSeconds(0.01f);
        ++opcnt;
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("オープニングセリフ", 0);

        AudioController.PlayMusic("bgm_insects");
    }

    protected override void StageUpdate()
    {

    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string gimmick_text = string.Empty;
        string location_gimmick_text = string.Empty;
        if (obj3d != null)
        {
            gimmick_text = obj3d.name;
        }
        if (obj2d != null)
        {
            location_gimmick_text = obj2d.name;
        }
    }

    /// <summary>画面遷移時に発火するイベント</summary>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    /// <summary> 再生 </summary>
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    /// <summary> 背景 </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // opcnt is 1 after Start; once it reaches 3, further presses only run the base action.
        if(opcnt == 1)
        {
            ++opcnt;
            LocationMove("Screen_01");
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(IEventStop());
        }
        else if(opcnt == 2)
        {
            ++opcnt;
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(SceneMove("Stage01"));
        }
    }

    IEnumerator IEventStop()
    {
        yield return new WaitForSeconds(1.5f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("オープニングセリフ", 5);
    }
}
