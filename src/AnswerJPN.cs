/*
 * Turns its object off when enabled, unless the language is Japanese.
 */
using UnityEngine;


public class AnswerJPN : MonoBehaviour
{
	private void OnEnable()
	{
		if (ApplicationController.language != Const.Language.JAPANESE) {
			gameObject.SetActive(false);
		}
	}
}
