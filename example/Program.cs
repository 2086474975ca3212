// The start: a console host that plays Unity's part. It builds the first scene, runs frames and
// taps the title buttons the way the scene's buttons send their messages, printing what happens.
using System;
using UnityEngine;

/// <summary>
/// Drives the game without a player: it sets a portrait screen size, builds the boot scene and runs
/// one frame, then taps Load or Start by sending the message to the UIController object. It then
/// steps 450 frames, reporting once when an object tagged RoomController appears and again on each
/// change of ApplicationController.nowScreenNo. If play rests on screen 120 with the barrel unheld,
/// it taps through to take it, then prints the final state and every error Host gathered.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.SetScreen(1080, 1920);
        Scenes.Register();
        Scenes.BuildBoot();
        // This frame must run before the tag lookup and button checks below, so that they read the
        // state left by the boot scene's first update.
        Host.RunFrame();

        GameObject ui = GameObject.FindWithTag("UIController");
        var titleButtons = ui.GetComponent<UIController>().m_TitleButtonObj.GetComponent<TitleButtonObj>();
        Console.WriteLine("title: screen " + ApplicationController.nowScreenNo
            + ", Start button " + (titleButtons.m_StartButtonObj.activeSelf ? "shown" : "hidden")
            + ", Load button " + (titleButtons.m_LoadButtonObj.activeSelf ? "shown" : "hidden"));

        // SendMessage calls the named method on each component of the UIController object, so the
        // tap below takes the same path as a real button press.
        if (titleButtons.m_LoadButtonObj.activeSelf)
        {
            Console.WriteLine("tap Load: continue the saved game");
            ui.SendMessage("StartLoadGame");
        }
        else
        {
            Console.WriteLine("tap Start: new game");
            ui.SendMessage("StartNewGame");
        }

        // screen keeps the last screen printed, so each change prints only once, and gameScene
        // stops the scene line from repeating after the first frame that finds the RoomController
        // tag.
        int screen = ApplicationController.nowScreenNo;
        bool gameScene = false;
        for (int frame = 0; frame < 30 * 15; frame++)
        {
            Host.RunFrame();
            if (!gameScene && GameObject.FindWithTag("RoomController") != null)
            {
                gameScene = true;
                Console.WriteLine("game scene loaded; game UI " + (ui.GetComponent<UIController>().m_GameObj.activeSelf ? "shown" : "hidden"));
            }
            if (ApplicationController.nowScreenNo != screen)
            {
                screen = ApplicationController.nowScreenNo;
                Console.WriteLine("screen " + screen + " (floor " + ApplicationController.floor
                    + ", camera at " + Camera.main.transform.localPosition + ")");
            }
        }

        if (ApplicationController.nowScreenNo == 120 && ApplicationController.itemInfo[Const.Item.TARU] == Const.ItemInfo.NO_ITEM)
        {
            // The left arrow to the roof door, where the barrel lies: a tap on it, then on the board's close.
            Console.WriteLine("tap the left arrow, then the barrel");
            GameObject.FindWithTag("PanelWall").GetComponent<PanelWall>().OnLeftButton();
            // A second of frames passes before the door screen is searched for under the wall
            // canvas; if the instance is not there yet, Find returns null and the next line
            // throws.
            Host.RunSeconds(1f);
            Transform door = ui.GetComponent<UIController>().m_PanelWallCanvasObj.transform.Find("Screen100(Clone)");
            door.Find("GetItemButton" + Const.Item.TARU).GetComponent<GetItemButton>().OnGetItemButton();
            Host.RunFrame();
            GameObject.FindWithTag("ZoomItemBoard").GetComponent<ZoomItemBoard>().OnCloseButton();
            Host.RunSeconds(0.5f);
        }

        Console.WriteLine("now: floor " + ApplicationController.floor + ", screen " + ApplicationController.nowScreenNo
            + ", items " + string.Join(",", ApplicationController.itemTBL)
            + ", saved floor " + PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
        foreach (string error in Host.Errors)
        {
            Console.WriteLine("logged error: " + error);
        }
    }
}
