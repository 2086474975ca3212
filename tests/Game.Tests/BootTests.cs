/*
 * Covers the title screen after Boot and the two ways into play, a new game and a continue from
 * the PlayerPrefs save. Each test writes PlayerPrefs before Boot, because the save present at Boot
 * decides whether the title shows the Start or the Load button. The tests then check the screen
 * numbers passed through, the in-memory tables on ApplicationController and what was written back
 * to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    /// <summary>
    /// Looked up on every access, so it reads the current title after any later Boot.
    /// </summary>
    static TitleButtonObj TitleButtons => UI.GetComponent<UIController>().m_TitleButtonObj.GetComponent<TitleButtonObj>();

    [Fact]
    public void NewGameStartsOnTheRooftopAndGlidesFrom150To120()
    {
        Boot();
        Assert.Equal(0, ApplicationController.nowScreenNo);
        Assert.True(TitleButtons.m_StartButtonObj.activeSelf);
        Assert.False(TitleButtons.m_LoadButtonObj.activeSelf);

        UI.SendMessage("StartNewGame");
        var screens = new List<int>();
        // The condition is also used to record each change of screen number. Repeated values are
        // collapsed, so a run such as 0, 0, 150, 150, 120 is stored as 0, 150, 120.
        RunUntil(() =>
        {
            if (screens.Count == 0 || screens[^1] != ApplicationController.nowScreenNo)
            {
                screens.Add(ApplicationController.nowScreenNo);
            }
            return ApplicationController.nowScreenNo == 120;
        });

        Assert.Equal(new[] { 0, 150, 120 }, screens);
        Assert.Equal(Const.Floor.FLOOR_OKUJO, ApplicationController.floor);
        // The default of -1 makes a missing key fail the check instead of reading as 0.
        Assert.Equal(Const.Floor.FLOOR_OKUJO, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
        Assert.Equal(new[] { 99, 99, 99, 99, 99, 99 }, ApplicationController.itemTBL);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NewGameClearsAnEarlierSave()
    {
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, Const.Floor.FLOOR_OKUJO);
        PlayerPrefs.SetInt("EventInfo7", Const.EventInfo.ON);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item1, Const.Item.MAKI);
        PlayerPrefs.Save();
        Boot();
        Assert.Equal(Const.EventInfo.ON, ApplicationController.eventInfo[7]);

        UI.SendMessage("StartNewGame");
        RunUntil(() => ApplicationController.nowScreenNo == 150);

        Assert.Equal(Const.EventInfo.OFF, ApplicationController.eventInfo[7]);
        Assert.Equal(Const.EventInfo.OFF, PlayerPrefs.GetInt("EventInfo7", -1));
        Assert.Equal(99, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Item1, -1));
    }

    [Fact]
    public void ContinueRestoresTheSavedFloorEventsAndItems()
    {
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, Const.Floor.FLOOR_OKUJO);
        PlayerPrefs.SetInt("EventInfo7", Const.EventInfo.ON);
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Item1, Const.Item.MAKI);
        PlayerPrefs.SetInt("ItemInfo" + Const.Item.MAKI, Const.ItemInfo.GET_ITEM);
        PlayerPrefs.Save();
        Boot();
        Assert.False(TitleButtons.m_StartButtonObj.activeSelf);
        Assert.True(TitleButtons.m_LoadButtonObj.activeSelf);

        UI.SendMessage("StartLoadGame");
        RunUntil(() => ApplicationController.nowScreenNo == 120);

        Assert.Equal(Const.EventInfo.ON, ApplicationController.eventInfo[7]);
        Assert.Equal(Const.Item.MAKI, ApplicationController.itemTBL[0]);
        Assert.Equal(Const.ItemInfo.GET_ITEM, ApplicationController.itemInfo[Const.Item.MAKI]);
        var slot = GameObject.FindWithTag("ItemController").GetComponent<ItemController>().m_ItemSlot[0];
        // Assert.Single on a Transform enumerates its children, so the slot must hold exactly one
        // object.
        Assert.Single(slot.transform);
    }

    [Fact]
    public void MoveButtonSwapsStartAndLoad()
    {
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, Const.Floor.FLOOR_OKUJO);
        PlayerPrefs.Save();
        Boot();

        TitleButtons.OnMoveButton();
        Assert.True(TitleButtons.m_StartButtonObj.activeSelf);
        Assert.False(TitleButtons.m_LoadButtonObj.activeSelf);
        TitleButtons.OnMoveButton();
        Assert.False(TitleButtons.m_StartButtonObj.activeSelf);
        Assert.True(TitleButtons.m_LoadButtonObj.activeSelf);
    }

    [Fact]
    public void TitleTextFollowsTheSystemLanguage()
    {
        Host.SystemLanguage = SystemLanguage.Japanese;
        Boot();
        var title = UI.GetComponent<UIController>().m_TitleUIObj.GetComponent<TitleUIObj>();
        Assert.True(title.m_StartButtonTextJPNObj.activeSelf);
        Assert.False(title.m_StartButtonTextENGObj.activeSelf);

        Host.Reset();
        Host.SystemLanguage = SystemLanguage.French;
        Boot();
        title = UI.GetComponent<UIController>().m_TitleUIObj.GetComponent<TitleUIObj>();
        Assert.False(title.m_LoadButtonTextJPNObj.activeSelf);
        Assert.True(title.m_LoadButtonTextENGObj.activeSelf);
    }
}
