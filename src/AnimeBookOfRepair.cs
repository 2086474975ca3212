/*
 * Asks the object tagged AudioMixerController to play the page-turn sound when OpenBook runs.
 */
using UnityEngine;

public class AnimeBookOfRepair : MonoBehaviour
{
    private void OpenBook()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayBookTurnPageSound");
    }
}
