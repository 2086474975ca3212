/*
 * Covers the ending reached through the screen 610 door on 1F, using the LowerFloorTest helpers to
 * continue a save and select items. DoorOpen holds events 76, 94 and 95, which Floor1FTests sets
 * by lighting the screen 601 torch, unlocking the dragon room door and opening it with the
 * switches. Flash, Music and ClearModels are looked up on each use, so they reflect the scene as
 * the sequence unfolds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClearTests : LowerFloorTest
{
    static readonly int[] DoorOpen = { 76, 94, 95 };

    static UIController Ui => UI.GetComponent<UIController>();

    static GameObject Flash => GameObject.FindWithTag("FadeObj").transform.Find("EscapeFlashImage").gameObject;

    static AudioSource Music => GameObject.FindWithTag("GameController").GetComponent<AudioSource>();

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so this counts the clear models that are
    /// currently shown.
    /// </summary>
    static int ClearModels => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "ClearAnimeObj(Clone)");

    [Fact]
    public void RidingTheDragonWithTheSaddleClearsTheGame()
    {
        Continue(Const.Floor.FLOOR_1F, DoorOpen, Const.Item.DRAGON_KURA);
        Go(610);
        On<Screen610>().OnDoorButton();
        Host.RunSeconds(1f);
        Assert.True(Ui.m_GameObj.activeSelf);
        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[111]);

        Select(1);
        On<Screen610>().OnDoorButton();
        Assert.Equal(Const.EventInfo.ON, Saved(111));
        Assert.Equal(Const.EventInfo.ON, Saved(0));
        Assert.Equal(Const.ItemInfo.DELETE_ITEM, ApplicationController.itemInfo[Const.Item.DRAGON_KURA]);
        Assert.False(Ui.m_GameObj.activeSelf);
        Assert.False(GameObject.FindWithTag("ItemController").GetComponent<ItemController>().m_ItemCameraObj.activeSelf);
        Host.RunFrame();
        // Checked after a frame, by which time every screen under the panel wall canvas has been
        // removed.
        Assert.Empty(Ui.m_PanelWallCanvasObj.transform);

        Host.RunSeconds(1.1f);
        Assert.True(Flash.activeSelf);
        Assert.False(Ui.m_ClearObj.activeSelf);
        Host.RunSeconds(2.5f);
        Assert.True(Ui.m_ClearObj.activeSelf);
        // The alpha is compared to two decimal places, because the flash reaches full opacity
        // through a timed change.
        Assert.Equal(1f, Flash.GetComponent<Image>().color.a, 2);
        Assert.Equal("m_BifuAudioSource", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.Equal(1, ClearModels);
        Assert.False(Room("Floor1F").activeSelf);
        Assert.Equal(new Vector3(13.8f, 14.7f, 46.3f), Camera.main.transform.localPosition);

        Host.RunSeconds(2.6f);
        Assert.False(Flash.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AfterTheRideTheDoorClearsAgainAndTheTitleFollows()
    {
        // Append builds a new sequence, so the shared DoorOpen array keeps its three entries for
        // the other test.
        Continue(Const.Floor.FLOOR_1F, DoorOpen.Append(111).ToArray());
        Go(610);
        On<Screen610>().OnDoorButton();
        Assert.Equal(Const.EventInfo.ON, Saved(0));
        Host.RunSeconds(6f);
        Assert.True(Ui.m_ClearObj.activeSelf);
        Assert.Equal(1, ClearModels);

        // The clear screen's button.
        UI.SendMessage("DispTitle");
        Host.RunFrame();
        Assert.Equal(0, ApplicationController.nowScreenNo);
        Assert.True(Ui.m_TitleUIObj.activeSelf);
        Assert.False(Ui.m_ClearObj.activeSelf);
        Assert.Equal(0, ClearModels);
        Assert.False(Music.isPlaying);
        Assert.Equal(Const.EventInfo.ON, PlayerPrefs.GetInt("EventInfo0", -1));
        Assert.Empty(Host.Errors);
    }
}
