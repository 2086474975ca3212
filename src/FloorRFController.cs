/*
 * Restores this floor's props from saved event flags and barrel states on each entry, and tracks
 * four timeline movies. Awake caches children by path and records starting poses; SetInitRoom
 * clears every movie flag, resets the moving floor pieces, then places screws, barrels, key items,
 * door, chest lid and last key from the flags. Each movie-start method sets m_OnCheck, clears
 * m_OnEnd and raises one flag before playing its director; Update polls until that director stops
 * and then sends UI and screen-change messages. DispWandEffect and UnDispWandEffect share
 * m_EffWandTransform, the most recently spawned aura.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Playables;
using Const;
using PathologicalGames;

public class FloorRFController : MonoBehaviour
{
	private GameObject m_WandDaizaShikake1Obj;	// 呪文で動く床部分
	private GameObject m_WandDaizaShikake2Obj;
	private GameObject m_WandDaizaShikake3Obj;
	private GameObject m_WandDaizaShikake4Obj;
	private Quaternion m_WandDaizaShikake1RotateBK;	// 角度バックアップ
	private Quaternion m_WandDaizaShikake2RotateBK;	// 角度バックアップ
	private Quaternion m_WandDaizaShikake3RotateBK;	// 角度バックアップ
	private Quaternion m_WandDaizaShikake4RotateBK;	// 角度バックアップ
	private GameObject m_WandDaizaLockLObj;		// 呪文で動く床部分のネジL
	private GameObject m_WandDaizaLockRObj;		// 呪文で動く床部分のネジR
	private Vector3 m_WandDaizaLockLPosBK;			// 座標バックアップ
	private Vector3 m_WandDaizaLockRPosBK;			// 座標バックアップ
	/// <summary>
	/// Only x is replaced: SetInitRoom copies each backed-up screw position and swaps in this x
	/// when zyumonOpen is ON.
	/// </summary>
	private float m_WandDaizaLockLMovePosX = 0.0747f;	// ネジを外した後の座標
	private float m_WandDaizaLockRMovePosX = -0.0758f;	// ネジを外した後の座標

	private GameObject m_TaruMigiObj;					// 樽（右）
	private GameObject m_TaruHidariObj;					// 樽（左）
	private GameObject m_BreakTaruMigiObj;				// こわれた樽(右)
	private GameObject m_BreakTaruHidariObj;			// こわれた樽(左)
	private GameObject m_GetItemOkujoKeyObj;			// 奥地に続く鍵
	private GameObject m_TaruHintObj;					// 樽ヒント
	private GameObject m_AnimOkujoKeyObj;				// アニメ用奥地に続く鍵
	private GameObject m_DoorObj;						// 扉
	private GameObject m_ChestFutaObj;					// 宝箱の蓋
	private Quaternion m_ChestFutaRotateBK;				// 角度バックアップ
	private GameObject m_LastKeyObj;					// 裏ボス部屋開け用鍵

	private Vector3 m_LastKeyPosBK;						// 座標バックアップ

	public PlayableDirector m_UnlockShikake2;			// シカケ2が開くムービー
	private bool m_OnUnlockShikake2;					// シカケ2が開くムービーが再生されているか
	public PlayableDirector m_UnlockShikake2iPhoneX;	// シカケ2が開くムービー(iPhoneX)
	private bool m_OnUnlockShikake2iPhoneX;				// シカケ2が開くムービーが再生されているか(iPhoneX)
	public PlayableDirector m_UnlockOkujoTobira;		// 奥地へのトビラが出るムービー
	private bool m_OnUnlockOkujoTobira;					// 奥地へのトビラが出るムービーが再生されているか
	public PlayableDirector m_OpenOkujoDoor;			// 奥地へのトビラが開くムービー
	private bool m_OnOpenOkujoDoor;						// 奥地へのトビラが開くムービーが再生されているか

	private bool m_OnEnd;					// ムービーが終わったか
	private bool m_OnCheck;					// ムービーチェック中か

	/// <summary>
	/// Holds the last aura spawned; it stays null until DispWandEffect first runs, and a later
	/// spawn overwrites the earlier reference.
	/// </summary>
	private Transform m_EffWandTransform;		// 杖の光：呪文で光る窪み

	void Awake()
	{
		m_WandDaizaShikake1Obj = gameObject.transform.Find("RF_wand_daiza_shikake1").gameObject;
		m_WandDaizaShikake2Obj = gameObject.transform.Find("RF_wand_daiza_shikake2").gameObject;
		m_WandDaizaShikake3Obj = gameObject.transform.Find("RF_wand_daiza_shikake3").gameObject;
		m_WandDaizaShikake4Obj = gameObject.transform.Find("RF_wand_daiza_shikake4").gameObject;
		// Rotations are backed up here so SetInitRoom can turn every moving floor piece back on
		// each entry.
		m_WandDaizaShikake1RotateBK = m_WandDaizaShikake1Obj.transform.localRotation;
		m_WandDaizaShikake2RotateBK = m_WandDaizaShikake2Obj.transform.localRotation;
		m_WandDaizaShikake3RotateBK = m_WandDaizaShikake3Obj.transform.localRotation;
		m_WandDaizaShikake4RotateBK = m_WandDaizaShikake4Obj.transform.localRotation;
		// 同じタグが多くて見つからないため
		m_WandDaizaLockLObj = gameObject.transform.Find("RF_wand_daiza_lock_L").gameObject;
		m_WandDaizaLockRObj = gameObject.transform.Find("RF_wand_daiza_lock_R").gameObject;
		m_WandDaizaLockLPosBK = m_WandDaizaLockLObj.transform.localPosition;
		m_WandDaizaLockRPosBK = m_WandDaizaLockRObj.transform.localPosition;

		m_TaruMigiObj = gameObject.transform.Find("RF_taruMigi").gameObject;
		m_TaruHidariObj = gameObject.transform.Find("RF_taruHidari").gameObject;
		m_BreakTaruMigiObj = gameObject.transform.Find("RF_break_taruMigi").gameObject;
		m_BreakTaruHidariObj = gameObject.transform.Find("RF_break_taruHidari").gameObject;
		m_GetItemOkujoKeyObj = gameObject.transform.Find("get_item_okujoKey").gameObject;
		m_TaruHintObj = gameObject.transform.Find("RF_taru_hint").gameObject;
		m_AnimOkujoKeyObj = gameObject.transform.Find("anim_okujoKey").gameObject;
		m_DoorObj = gameObject.transform.Find("RF_door").gameObject;

		m_ChestFutaObj = gameObject.transform.Find("RF_chest_futa").gameObject;
		m_ChestFutaRotateBK = m_ChestFutaObj.transform.localRotation;
		
		m_LastKeyObj = gameObject.transform.Find("get_item_lastkey").gameObject;
		m_LastKeyPosBK = m_LastKeyObj.transform.localPosition;
	}
	
	// 部屋を戻ってきたときに位置再調整
	private void SetInitRoom()
	{
		// Clearing these means a movie left unfinished when the room was exited is no longer
		// polled by Update.
		m_OnEnd = false;
		m_OnCheck = false;
		m_OnUnlockShikake2 = false;
		m_OnUnlockShikake2iPhoneX = false;
		m_OnUnlockOkujoTobira = false;
		m_OnOpenOkujoDoor = false;

		// 呪文で動く床部分
		m_WandDaizaShikake1Obj.transform.localRotation = m_WandDaizaShikake1RotateBK;
		// Floor pieces always return to their Awake rotation, whatever the flags say.
		m_WandDaizaShikake2Obj.transform.localRotation = m_WandDaizaShikake2RotateBK;
		m_WandDaizaShikake3Obj.transform.localRotation = m_WandDaizaShikake3RotateBK;
		m_WandDaizaShikake4Obj.transform.localRotation = m_WandDaizaShikake4RotateBK;

		// 呪文で動く床部分のネジ
		if(ApplicationController.eventInfo[EVENT_INFO.zyumonOpen] == EventInfo.OFF){
			// With zyumonOpen ON, the left screw becomes (0.0747, backed-up y, backed-up z) and
			// the right (-0.0758, y, z), so only x changes.
			m_WandDaizaLockLObj.transform.localPosition = m_WandDaizaLockLPosBK;
			m_WandDaizaLockRObj.transform.localPosition = m_WandDaizaLockRPosBK;
		}else{
			Vector3 pos;
			pos = m_WandDaizaLockLPosBK;
			pos.x = m_WandDaizaLockLMovePosX;
			m_WandDaizaLockLObj.transform.localPosition = pos;
			pos = m_WandDaizaLockRPosBK;
			pos.x = m_WandDaizaLockRMovePosX;
			m_WandDaizaLockRObj.transform.localPosition = pos;
		}

		// 樽
		m_TaruMigiObj.SetActive(ApplicationController.taruMigiStatus == TaruStatus.KOWARETENAI);
		// Intact barrel shows only for KOWARETENAI and broken barrel only for KOWARETA_MAKI_ARI;
		// any other status hides both.
		m_BreakTaruMigiObj.SetActive(ApplicationController.taruMigiStatus == TaruStatus.KOWARETA_MAKI_ARI);
		m_TaruHidariObj.SetActive(ApplicationController.taruHidariStatus == TaruStatus.KOWARETENAI);
		m_BreakTaruHidariObj.SetActive(ApplicationController.taruHidariStatus == TaruStatus.KOWARETA_MAKI_ARI);

		// 奥地の鍵
		if(ApplicationController.eventInfo[EVENT_INFO.eherareta_okujoKey] == EventInfo.ON && 
		   ApplicationController.eventInfo[EVENT_INFO.new_okujoKey] == EventInfo.OFF)
		{
			// Key shows only while eherareta_okujoKey is ON and new_okujoKey is OFF;
			// DispTaruNoKagi then places it by the barrel taruKagiBasho names.
			DispTaruNoKagi();
		}
		else
		{
			m_GetItemOkujoKeyObj.SetActive(false);
		}

		// 樽ヒント
		m_TaruHintObj.SetActive( ApplicationController.taruHidariStatus == TaruStatus.KOWARETENAI 
		                        && ApplicationController.eventInfo[EVENT_INFO.tutai_hint] == EventInfo.ON);
		
		// The animation key is hidden on every entry.
		UnDispAnimOkujoKey();

		// 扉
		if(ApplicationController.eventInfo[EVENT_INFO.detekonai_tobira] == EventInfo.OFF){
			// Door stays at identity while detekonai_tobira is OFF and swings to -87 degrees about
			// y once it is ON.
			m_DoorObj.transform.localRotation = Quaternion.identity;
		}else{
			m_DoorObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -87, 0));
		}

		// 宝箱の蓋
		if(ApplicationController.eventInfo[EVENT_INFO.futaAkenai] == EventInfo.OFF){
			m_ChestFutaObj.transform.localRotation = m_ChestFutaRotateBK;
		}else{
			// Lid is shown open at 110 degrees about z once futaAkenai is ON.
			m_ChestFutaObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 110));
		}

		// 裏ボス部屋開け用鍵
		if(ApplicationController.eventInfo[EVENT_INFO.hispen_hint_06] == EventInfo.OFF){
			m_LastKeyObj.transform.localPosition = m_LastKeyPosBK;
		}else{
			// Same position DispLastKey tweens to, so a revisit shows the key where the tween left
			// it.
			m_LastKeyObj.transform.localPosition = new Vector3(-0.0027f, 0.4716f, -4.0634f);
		}

		// シカケを解いている間？
		if(ApplicationController.eventInfo[EVENT_INFO.zyumonOpen] == EventInfo.ON 
		   && ApplicationController.eventInfo[EVENT_INFO.wandHikaru] == EventInfo.OFF)
		{
			// The aura is respawned while zyumonOpen is ON and wandHikaru is still OFF, matching
			// the state left after the shikake2 movie.
			DispWandEffect();
		}

	}

	private void Update()
	{
		// Returns at once whenever no movie is being watched.
		if(!m_OnCheck)return;
		
		if(m_OnUnlockShikake2 && !m_OnEnd)
		{
			// Follow-up: aura spawned, auto-move button restored, screen moved to UNLOCK_SHIKAKE2.
			if(m_UnlockShikake2.state != PlayState.Playing){
				m_OnEnd = true;
				m_OnUnlockShikake2 = false;
				m_OnCheck = false;
				
				DispWandEffect();
				
				// 自動移動ボタンを表示
				GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");
				// 画面移動
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", OnScreenState.UNLOCK_SHIKAKE2);
			}
		}

		// iPhoneXは別のぴったりアスペクト比
		if(m_OnUnlockShikake2iPhoneX && !m_OnEnd)
		{
			// Same follow-up as the block above, for the director chosen when onAspect919 is set.
			if(m_UnlockShikake2iPhoneX.state != PlayState.Playing){
				m_OnEnd = true;
				m_OnUnlockShikake2iPhoneX = false;
				m_OnCheck = false;
				
				DispWandEffect();
				
				// 自動移動ボタンを表示
				GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");
				// 画面移動
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", OnScreenState.UNLOCK_SHIKAKE2);
			}
		}

		if(m_OnUnlockOkujoTobira && !m_OnEnd)
		{
			// No EndTimeLine here; the animation key is hidden and the screen moves to
			// UNLOCK_PASSWORD_ROOM.
			if(m_UnlockOkujoTobira.state != PlayState.Playing){
				m_OnEnd = true;
				m_OnUnlockOkujoTobira = false;
				m_OnCheck = false;

				UnDispAnimOkujoKey();

				// 画面移動：ぴったりズームへ
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", OnScreenState.UNLOCK_PASSWORD_ROOM);
			}
		}

		if(m_OnOpenOkujoDoor && !m_OnEnd)
		{
			// Restores the auto-move button, then moves the screen to PASSWORD_OKUJO.
			if(m_OpenOkujoDoor.state != PlayState.Playing){
				m_OnEnd = true;
				m_OnOpenOkujoDoor = false;
				m_OnCheck = false;
				
				// 自動移動ボタンを表示
				GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");
				
				// 画面移動
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", OnScreenState.PASSWORD_OKUJO);
			}
		}

	}

	// 杖の光：呪文で光る窪みにエフェクトを出す
	private void DispWandEffect()
	{
		Transform prefab = PoolManager.Pools["Effect"].prefabs["EFF_PowerAura"];
		// Spawns at a fixed world position tilted -90 degrees about x, keeping the transform so it
		// can be despawned later.
		m_EffWandTransform = PoolManager.Pools["Effect"].Spawn(prefab, new Vector3(0.008f, 26.276f, -4.408f),
		                              Quaternion.Euler(new Vector3(-90, 0, 0)));
	}
	
	// 杖の光：呪文で光る窪みにあるエフェクトを消す
	private void UnDispWandEffect()
	{
		// 表示しているものだけ消す
		if(m_EffWandTransform.gameObject.activeSelf)
		{
			// Despawns only an aura whose object is still active.
			PoolManager.Pools["Effect"].Despawn(m_EffWandTransform);
		}
	}

	// ムービー再生
	private void PlayAnimeUnlockShikake2()
	{
		// ムービー再生中は自動押し操作不可
		GameObject.FindWithTag("UIController").SendMessage("StartTimeLine");

		m_OnEnd = false;
		m_OnCheck = true;

		// onAspect919 picks which director plays; Update has a matching block for each flag, with
		// the same follow-up either way.
		if (ApplicationController.onAspect919)
		{
			// iPhoneXは別のぴったりアスペクト比
			m_OnUnlockShikake2iPhoneX = true;
			m_UnlockShikake2iPhoneX.Play();

		} else
		{
			m_OnUnlockShikake2 = true;
			m_UnlockShikake2.Play();
		}
	}

	// ムービー再生
	private void PlayAnimeUnlockOkujoTobira()
	{
		// Same flag setup as the other movies, but without StartTimeLine.
		m_OnEnd = false;
		m_OnCheck = true;
		m_OnUnlockOkujoTobira = true;
		m_UnlockOkujoTobira.Play();
	}

	// ムービー再生
	private void PlayAnimeOpenOkujoDoor()
	{
		m_OnEnd = false;
		m_OnCheck = true;
		m_OnOpenOkujoDoor = true;
		m_OpenOkujoDoor.Play();
	}

	// 樽から鍵を表示
	private void DispTaruNoKagi()
	{
		// アイテム表示
		m_GetItemOkujoKeyObj.SetActive(true);
		// HIDARI puts the key at x 4.07, z 0.669; any other value uses x 3.607, z -2.023; y is
		// 0.157 in both.
		if(ApplicationController.taruKagiBasho == TaruKagiBasho.HIDARI){
			m_GetItemOkujoKeyObj.transform.localPosition = new Vector3(4.07f, 0.157f, 0.669f);
		}else{
			m_GetItemOkujoKeyObj.transform.localPosition = new Vector3(3.607f, 0.157f, -2.023f);
		}
	}
	
	// 奥地の鍵（アニメ用）を表示しない
	private void UnDispAnimOkujoKey()
	{
		// アニメ用アイテム非表示
		m_AnimOkujoKeyObj.SetActive(false);
	}
	
	// 裏ボス部屋の開け方ヒントにある鍵を表示
	private void DispLastKey()
	{
		// 効果音
		GameObject.FindWithTag("PanelWall").SendMessage("UnDispMoveButton");
		// The move button is hidden while the key rises; the menu button returns only when the
		// tween completes.
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayDetekuruLastKeySound");
		// Two-second local move; OnComplete runs after the tween ends, then requests screen 128,
		// passed as a plain int.
		m_LastKeyObj.transform.DOLocalMove(new Vector3(-0.0027f, 0.4716f, -4.0634f), 2f).OnComplete (() => {

			// 自動移動ボタンを表示
			GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");

			// 画面移動
			GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 128);
		});
	}
}
