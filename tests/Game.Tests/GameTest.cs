using System;
using System.IO;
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
        Host.PlayerPrefsFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.SetScreen(1080, 1920);
    }

    protected static void Boot()
    {
        Scenes.Register();
        Scenes.BuildBoot();
        Host.RunFrame();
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
