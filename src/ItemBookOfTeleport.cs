/*
 * On an OpenBook message, plays the page-turn sound through the AudioMixerController-tagged
 * object.
 */
using UnityEngine;

public class ItemBookOfTeleport : MonoBehaviour {

	void OpenBook(){
		// 本を開く音を再生する
		GameObject iAudioMixerController = GameObject.FindWithTag( "AudioMixerController" );
		iAudioMixerController.SendMessage( "PlayBookTurnPageSound" );
	}
}
