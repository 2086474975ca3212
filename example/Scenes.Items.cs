// The host's part: the item zoom boards and the memo screen.
using System;
using UnityEngine;

public static partial class Scenes
{
    static partial void BuildItems(GameObject itemController, UIController ui)
    {
        // Both zoom boards carry the ZoomItemBoard tag: one zoom board at a time, and another board
        // or the magic menu closes the open one.
        GameObject itemBoard = Host.NewPrefab("ZoomItemBoard");
        itemBoard.tag = "ZoomItemBoard";
        Ui("Image", Path(itemBoard, "CloseButton"));
        Ui("GetItemText", itemBoard);
        itemBoard.AddComponent<ZoomItemBoard>();
        ui.m_ZoomItemBoardPrefab = itemBoard;

        // Reading the memo found in the 3F hint chest's drawer is event 35 (Hint35 opens that drawer).
        GameObject memoBoard = Host.NewPrefab("ZoomMemoBoard");
        memoBoard.tag = "ZoomItemBoard";
        Ui("Image", Path(memoBoard, "CloseButton"));
        With<ZoomMemoBoard>(memoBoard, c => { c.m_OnEvent = true; c.m_EventNo = 35; });
        ui.m_ZoomMemoBoardPrefab = memoBoard;
    }

    static partial void RegisterItems()
    {
        // The memo in the 3F hint chest's drawer; back to the chest.
        Screen(457, 0, 0, 455, typeof(Screen457));
    }

    /// <summary>
    /// Registers the game scene with more content placed once it is built (a test's pickups).
    /// </summary>
    public static void RegisterGame(Action<RoomController> more)
    {
        Host.RegisterScene(ApplicationController.GAME_SCENE, () =>
        {
            BuildGame();
            more(GameObject.FindWithTag("RoomController").GetComponent<RoomController>());
        });
    }
}
