using System;
using System.IO;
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
}
