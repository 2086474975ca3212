/*
 * Hikidashi-style slider whose opening and closing sound is PlayOpenShojiSound.
 */
using UnityEngine;
using DG.Tweening;

public class ShojiController : HikidashiController
{
    protected override void SoundProc()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenShojiSound");
    }
}
