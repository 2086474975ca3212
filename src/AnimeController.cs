/*
 * Plays one of five Timeline animations and, once its PlayableDirector stops, sends the follow-up
 * message for that animation. Each PlayAnime method clears m_OnEnd, sets m_OnCheck and its own
 * flag, then starts the director. Update polls while m_OnCheck is set and reacts on the first
 * frame the director is not Playing. m_OnEnd and m_OnCheck are shared by all five, so one
 * completion stops polling for every animation until the next PlayAnime call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Playables;

public class AnimeController : MonoBehaviour {
	public PlayableDirector m_UnlockShikake2;		
	private bool m_OnUnlockShikake2;
	public PlayableDirector m_UnlockOkujoTobira;
	private bool m_OnUnlockOkujoTobira;
	public PlayableDirector m_OpenOkujoDoor;
	private bool m_OnOpenOkujoDoor;	
	public PlayableDirector m_NezumiCheeseAri;
	private bool m_OnNezumiCheeseAri;	
	public PlayableDirector m_NezumiHonDozo;
	private bool m_OnNezumiHonDozo;

	/// <summary>
	/// Set by whichever handler fires first, which blocks the other handlers in the same frame and
	/// later frames until a PlayAnime method clears it.
	/// </summary>
	private bool m_OnEnd;
	private bool m_OnCheck;

    void Update () {
		// Nothing is checked between animations; each handler clears this so that its reaction
		// runs only once.
		if(!m_OnCheck){return;}

		if(m_OnUnlockShikake2){
			// Any state other than Playing counts as finished, including a paused director.
			if((m_OnEnd==false)&&(m_UnlockShikake2.state!=PlayState.Playing)){
				m_OnEnd=true;
				m_OnUnlockShikake2=false;

				m_OnCheck=false;

				//処理を呼び出し
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton",Const.OnScreenState.UNLOCK_SHIKAKE2);
			}
		}

		if(m_OnUnlockOkujoTobira){
			if((m_OnEnd==false)&&(m_UnlockOkujoTobira.state!=PlayState.Playing)){
				m_OnEnd=true;
				m_OnUnlockOkujoTobira=false;

				m_OnCheck=false;
				
				//処理を呼び出し
				GameObject.FindWithTag("RoomController").transform.Find("FloorRF").gameObject.
				SendMessage("UnDispAnimOkujoKey");

				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton",Const.OnScreenState.UNLOCK_PASSWORD_ROOM);
			}
		}

		if(m_OnOpenOkujoDoor){
			if((m_OnEnd==false)&&(m_OpenOkujoDoor.state!=PlayState.Playing)){
				m_OnEnd=true;
				m_OnOpenOkujoDoor=false;

				m_OnCheck=false;
				
				//処理を呼び出し
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton",Const.OnScreenState.PASSWORD_OKUJO);
			}
		}

		if(m_OnNezumiCheeseAri){
			if((m_OnEnd==false)&&(m_NezumiCheeseAri.state!=PlayState.Playing)){
				m_OnEnd=true;
				m_OnNezumiCheeseAri=false;

				m_OnCheck=false;
				
				//処理を呼び出し
				StartCoroutine(MoveScreen258());
			}	
		}

		if(m_OnNezumiHonDozo){
			if((m_OnEnd==false)&&(m_NezumiHonDozo.state!=PlayState.Playing)){
				m_OnEnd=true;
				m_OnNezumiHonDozo=false;

				m_OnCheck=false;
				
				//処理を呼び出し
				ApplicationController.SaveEventInfoProc(Const.EventInfo.NEZUMI_HON_DOZO);

				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton",Const.OnScreenState.ROOM2_FORWARD);
			}	
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a time scale of 0 would hold the screen change.
	/// </summary>
	private IEnumerator MoveScreen258()
	{
		yield return new WaitForSeconds(1f);

		//処理を呼び出し
		GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton",Const.OnScreenState.TOP_RIGHT_FORWARD);
	}

	private void PlayAnimeUnlockShikake2()
	{
		// Cleared first so that Update can handle this animation's end.
		m_OnEnd=false;

		m_OnCheck=true;
		m_OnUnlockShikake2=true;
		m_UnlockShikake2.Play();
	}

	private void PlayAnimeUnlockOkujoTobira()
	{
		m_OnEnd=false;

		m_OnCheck=true;
		m_OnUnlockOkujoTobira=true;			
		m_UnlockOkujoTobira.Play();
	}

	private void PlayAnimeOpenOkujoDoor()
	{
		m_OnEnd=false;

		m_OnCheck=true;
		m_OnOpenOkujoDoor=true;			
		m_OpenOkujoDoor.Play();
	}

	private void PlayAnimeNezumiCheeseAri()
	{
		m_OnEnd=false;

		m_OnCheck=true;
		m_OnNezumiCheeseAri=true;
		m_NezumiCheeseAri.Play();
	}
	
	private void PlayAnimeNezumiHonDozo()
	{
		m_OnEnd=false;

		m_OnCheck=true;
		m_OnNezumiHonDozo=true;
		m_NezumiHonDozo.Play();
	}
}
