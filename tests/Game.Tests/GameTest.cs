using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots a fresh world with its own PlayerPrefs folder, as the example does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        ClearScriptStatics();
        Host.PlayerPrefsFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.SetScreen(1080, 1920);
    }

    /// <summary>
    /// A new process starts with the scripts' static state at its defaults; each test does too.
    /// </summary>
    static void ClearScriptStatics()
    {
        foreach (Type type in typeof(ApplicationController).Assembly.GetTypes())
        {
            if (type.Namespace != null || type.ContainsGenericParameters || !typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral || field.IsInitOnly)
                {
                    continue;
                }
                if (field.GetValue(null) is Array array)
                {
                    Array.Clear(array);
                }
                else if (field.FieldType.IsValueType)
                {
                    field.SetValue(null, Activator.CreateInstance(field.FieldType));
                }
            }
        }
    }

    protected static void Boot()
    {
        Scenes.Register();
        Scenes.BuildBoot();
        Host.RunFrame();
    }

    /// <summary>
    /// Saves a game on the floor with these events ON and these items held in slots 1, 2, ...
    /// </summary>
    protected static void SaveGame(int floor, int[] events, params int[] items)
    {
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, floor);
        foreach (int e in events)
        {
            PlayerPrefs.SetInt("EventInfo" + e, Const.EventInfo.ON);
        }
        for (int i = 0; i < items.Length; i++)
        {
            PlayerPrefs.SetInt("Item" + (i + 1), items[i]);
            PlayerPrefs.SetInt("ItemInfo" + items[i], Const.ItemInfo.GET_ITEM);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Boots and taps Load on the title.
    /// </summary>
    protected static void ContinueGame()
    {
        Boot();
        UI.SendMessage("StartLoadGame");
    }

    protected static GameObject UI => GameObject.FindWithTag("UIController");

    /// <summary>
    /// Runs frames until the condition holds, failing after the given seconds.
    /// </summary>
    protected static void RunUntil(Func<bool> done, float seconds = 10f)
    {
        for (float t = 0f; t < seconds; t += 1f / 30f)
        {
            if (done())
            {
                return;
            }
            Host.RunFrame();
        }
        Assert.True(done(), "condition not reached in " + seconds + " s");
    }

    /// <summary>
    /// Waits for the screen: it starts a frame after it is placed, and holds the move lock until
    /// its camera arrives.
    /// </summary>
    protected static void Arrive(int screen, float seconds = 10f)
    {
        RunUntil(() => ApplicationController.nowScreenNo == screen, seconds);
        Host.RunFrame();
        RunUntil(() => !ApplicationController.onMoveLock);
        Host.RunFrame();
    }

    /// <summary>
    /// The screen prefab registered as Screen/ScreenN, or null.
    /// </summary>
    protected static GameObject ScreenPrefab(int screenNo) => Resources.Load("Screen/Screen" + screenNo) as GameObject;

    /// <summary>
    /// The components of this type on an object and its children, inactive ones included.
    /// </summary>
    protected static IEnumerable<T> Spots<T>(GameObject root) where T : Component
    {
        var found = new List<T>();
        var open = new Stack<Transform>(new[] { root.transform });
        while (open.Count > 0)
        {
            Transform t = open.Pop();
            if (t.GetComponent<T>() != null)
            {
                found.Add(t.GetComponent<T>());
            }
            foreach (Transform child in t)
            {
                open.Push(child);
            }
        }
        return found;
    }

    /// <summary>
    /// The screen shown, as it stands under PanelWallCanvas.
    /// </summary>
    protected static GameObject ShownScreen => GameObject.FindWithTag("PanelWall").transform.Find("PanelWallCanvas")
        .Cast<Transform>().Last(t => t.name == "Screen" + ApplicationController.nowScreenNo + "(Clone)").gameObject;

    /// <summary>
    /// Taps the shown screen's spot of this type that the condition picks, as the player's finger
    /// does: a hidden spot can't be tapped.
    /// </summary>
    protected static T Tap<T>(Func<T, bool> which) where T : Component
    {
        T spot = Spots<T>(ShownScreen).Single(which);
        Assert.True(spot.gameObject.activeInHierarchy, spot.name + " is hidden");
        switch (spot)
        {
            case ScreenButton button: button.OnScreenButton(); break;
            case GetItemButton pickup: pickup.OnGetItemButton(); break;
            case UseItemButton use: use.OnUseItemButton(); break;
        }
        return spot;
    }

    /// <summary>
    /// Taps item slot 1 to 6, as the player's finger does: the slots' buttons must be shown.
    /// </summary>
    protected static void Select(int slot)
    {
        Assert.True(UI.GetComponent<UIController>().m_ItemObj.activeInHierarchy, "the item slots are hidden");
        GameObject.FindWithTag("ItemController").SendMessage("OnItemButton" + slot);
    }

    /// <summary>
    /// Walks from the screen shown to the screen the way a player does: the left, right and back
    /// buttons and the screens' ScreenButton spots, one tap at a time, each move to its end.
    /// </summary>
    protected static void Walk(int screenNo)
    {
        // The screen shown starts a frame after it is placed, and holds the move lock until its
        // camera arrives.
        Host.RunFrame();
        RunUntil(() => !ApplicationController.onMoveLock);
        var from = new Dictionary<int, (int, string)> { [ApplicationController.nowScreenNo] = (0, null) };
        var open = new Queue<int>(new[] { ApplicationController.nowScreenNo });
        while (open.Count > 0 && !from.ContainsKey(screenNo))
        {
            int now = open.Dequeue();
            ScreenController screen = ScreenPrefab(now).GetComponent<ScreenController>();
            var steps = Spots<ScreenButton>(screen.gameObject)
                .Where(b => !b.m_OnEvent || ApplicationController.eventInfo[b.m_EventNo] == Const.EventInfo.ON)
                .Select(b => (b.m_ScreenNo, "spot")).ToList();
            steps.Add((screen.m_LeftScreenNo, "OnLeftButton"));
            steps.Add((screen.m_RightScreenNo, "OnRightButton"));
            if (!screen.m_OnBeforeBack && !screen.m_OnEventBack)
            {
                steps.Add((screen.m_BackScreenNo, "OnBackButton"));
            }
            foreach (var (next, tap) in steps.Where(s => s.Item1 != 0 && !from.ContainsKey(s.Item1)))
            {
                from[next] = (now, tap);
                open.Enqueue(next);
            }
        }
        Assert.True(from.ContainsKey(screenNo), "no way from " + ApplicationController.nowScreenNo + " to " + screenNo);
        var path = new List<(int, string)>();
        for (int at = screenNo; from[at].Item2 != null; at = from[at].Item1)
        {
            path.Insert(0, (at, from[at].Item2));
        }
        foreach (var (next, tap) in path)
        {
            if (tap == "spot")
            {
                Tap<ScreenButton>(b => b.m_ScreenNo == next);
            }
            else
            {
                GameObject.FindWithTag("PanelWall").SendMessage(tap);
            }
            Arrive(next);
        }
    }
}
