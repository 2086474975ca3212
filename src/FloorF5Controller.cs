/*
 * Restores this floor's props from saved event flags each time the room is entered, and runs two
 * timeline movies whose endings trigger follow-up work. Awake caches child objects by path and
 * records their starting local poses, which SetInitRoom uses to put objects back before applying
 * the flag-driven pose. Each movie-start method sets m_OnCheck, clears m_OnEnd, raises its own
 * flag and plays a director; Update then polls every frame until that director stops playing,
 * clears the flags and sends UI or screen messages. The mouse-door and drawer methods share static
 * flags on RoomController with SetInitRoom, so a revisit rebuilds the pose the player left and
 * repeated calls don't replay a tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Playables;
using System.Collections;
using Const;
using PathologicalGames;

public class FloorF5Controller : MonoBehaviour
{
	private GameObject m_KowaretaTansuObj;				// こわれたタンス
	private GameObject m_KowaretaTansuNaottaObj;		// こわれたタンス[修理済み]
	private GameObject m_KowaretaTansuHikidashiObj;		// こわれたタンス[引き出し]
	/// <summary>
	/// Serves as the closed position: SetInitRoom restores it or copies it with only z replaced for
	/// the open pose, and CloseKowaretaTansuHikidashi tweens back to its z.
	/// </summary>
	private Vector3 m_KowaretaTansuHikidashiPosBK;		// こわれたタンス[引き出し]のポジションバックアップ
	private GameObject m_KowaretaTansuBAKEObj;			// こわれたタンス[修理ビフォー・アフターアニメ用]

	private GameObject m_NezumiObj;					// ネズミ
	private Vector3 m_NezumiPosBK;					// ネズミのポジションバックアップ
	private Quaternion m_NezumiRotateBK;			// ネズミの角度バックアップ

	private GameObject m_SetItemCheeseObj;			// サラの上のチーズ
	private Vector3 m_SetItemCheesePosBK;			// サラの上のチーズのポジションバックアップ
	private Quaternion m_SetItemCheeseRotateBK;		// サラの上のチーズの角度バックアップ

	private GameObject m_NezumiTobiraObj;			// ネズミの扉
	private Quaternion m_NezumiTobiraRotateBK;		// ネズミの扉の角度バックアップ

	private GameObject m_BookOfFireObj;				// 火の書
	private Vector3 m_BookOfFirePosBK;				// 火の書のポジションバックアップ
	private Quaternion m_BookOfFireRotateBK;		// 火の書の角度バックアップ

	private GameObject m_CheeseKakeraObj;			// チーズのかけら
	private GameObject m_NezumiHanaChotinObj;		// ハナチョチン

	private GameObject m_TobiraObj;					// 扉
	private Quaternion m_TobiraRotateBK;			// 扉の角度バックアップ

	private GameObject m_IbaraObj;					// 棘

	public PlayableDirector m_NezumiCheeseAri;		// 先の部屋にチーズがあるムービー
	private bool m_OnNezumiCheeseAri;				// 先の部屋にチーズがあるムービーが再生されているか
	public PlayableDirector m_NezumiHonDozo;		// ネズミが本と棺桶にはまったムービー
	private bool m_OnNezumiHonDozo;					// ネズミが本と棺桶にはまったムービーが再生されているか

	public PlayableDirector m_NezumiNeru;			// ネズミが寝るムービー

	/// <summary>
	/// Shared by both movies; starting either movie resets these, so only the most recently started
	/// movie is tracked reliably.
	/// </summary>
	private bool m_OnEnd;							// ムービーが終わったか
	private bool m_OnCheck;							// ムービーチェック中か

	void Awake()
	{
		// 同じタグが多くて見つからないため
		m_KowaretaTansuObj = gameObject.transform.Find("F5_kowareta_tansu").gameObject;
		m_KowaretaTansuNaottaObj = gameObject.transform.Find("F5_kowareta_tansu_naotta").gameObject;
		m_KowaretaTansuHikidashiObj = gameObject.transform.Find("F5_kowareta_tansu_hikidashi").gameObject;
		// Backups are taken in Awake, before any tween or SetInitRoom runs, so they hold the pose
		// authored in the scene.
		m_KowaretaTansuHikidashiPosBK = m_KowaretaTansuHikidashiObj.transform.localPosition;
		// Transform.Find accepts a slash path, so this reaches a grandchild under Floor5FBake
		// rather than a direct child.
		m_KowaretaTansuBAKEObj = gameObject.transform.Find("Floor5FBake/F5_kowareta_tansu_BAKE").gameObject;

		m_NezumiObj = gameObject.transform.Find("F5_nezumi").gameObject;
		m_NezumiPosBK = m_NezumiObj.transform.localPosition;
		m_NezumiRotateBK = m_NezumiObj.transform.localRotation;

		m_SetItemCheeseObj = gameObject.transform.Find("set_item_cheese").gameObject;
		m_SetItemCheesePosBK = m_SetItemCheeseObj.transform.localPosition;
		m_SetItemCheeseRotateBK = m_SetItemCheeseObj.transform.localRotation;

		m_NezumiTobiraObj = gameObject.transform.Find("F5_nezumiDoor").gameObject;
		m_NezumiTobiraRotateBK = m_NezumiTobiraObj.transform.localRotation;

		m_BookOfFireObj = gameObject.transform.Find("get_item_bookOfFire").gameObject;
		m_BookOfFirePosBK = m_BookOfFireObj.transform.localPosition;
		m_BookOfFireRotateBK = m_BookOfFireObj.transform.localRotation;

		m_CheeseKakeraObj = gameObject.transform.Find("F5_cheese_kakera").gameObject;
		m_NezumiHanaChotinObj = gameObject.transform.Find("nezumi_hanaChotin").gameObject;
		
		m_TobiraObj = gameObject.transform.Find("F5_tobira").gameObject;
		m_TobiraRotateBK = m_TobiraObj.transform.localRotation;

		m_IbaraObj = gameObject.transform.Find("F5_ibara").gameObject;
	}

	private void Update()
	{
		// Keeps Update idle whenever no movie is being watched.
		if(!m_OnCheck)return;

		if(m_OnNezumiCheeseAri && !m_OnEnd)
		{
			// Any state other than Playing counts as finished, so the follow-up runs on the first
			// frame the director stops.
			if(m_NezumiCheeseAri.state != PlayState.Playing){
				m_OnEnd = true;
				m_OnNezumiCheeseAri = false;
				m_OnCheck = false;
				// The button appears one second after the movie ends rather than at once.
				StartCoroutine(MoveScreen258());
			}
		}

		// Also tests !m_OnEnd, so on a frame where the block above just ended its movie this block
		// is skipped.
		if(m_OnNezumiHonDozo && !m_OnEnd)
		{
			if(m_NezumiHonDozo.state != PlayState.Playing){
				m_OnEnd = true;
				m_OnNezumiHonDozo = false;
				m_OnCheck = false;

				// ムービーで使用後はイベント情報を更新
				ApplicationController.SaveEventInfoProc(EVENT_INFO.foundCheese_1);

				// サラの前を見ている状態
				RoomController.m_OnF5OpenNezumiTobira = true;

				// 自動移動ボタンを表示する
				GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");

				// 画面が切り替わってしまわないようにするため255を使う
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", OnScreenState.ROOM2_FORWARD);
			}
		}
	}

	// 一呼吸置いて移動ボタンを表示
	private IEnumerator MoveScreen258()
	{
		// WaitForSeconds runs on scaled time, so a changed Time.timeScale stretches or shortens
		// this pause.
		yield return new WaitForSeconds(1.0f);
		
		GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", OnScreenState.TOP_RIGHT_FORWARD);
	}

	// 部屋を戻ってきたときに位置再調整
	private void SetInitRoom()
	{
		// こわれたタンス
		m_KowaretaTansuObj.SetActive(ApplicationController.eventInfo [EVENT_INFO.sakuKowareteru] == EventInfo.OFF);
		// The broken and repaired models are mutually exclusive on sakuKowareteru, and the drawer
		// is visible only with the repaired model.
		m_KowaretaTansuNaottaObj.SetActive(ApplicationController.eventInfo [EVENT_INFO.sakuKowareteru] == EventInfo.ON);
		m_KowaretaTansuHikidashiObj.SetActive(ApplicationController.eventInfo [EVENT_INFO.sakuKowareteru] == EventInfo.ON);
		// The open pose is set directly with no tween; -3.068 is the same z
		// OpenKowaretaTansuHikidashi tweens to, so both routes end in the same place.
		if(RoomController.m_OnF5OpenKowaretaTansuHikidashi)
		{
			Vector3 pos = m_KowaretaTansuHikidashiPosBK;
			pos.z = -3.068f;
			m_KowaretaTansuHikidashiObj.transform.localPosition = pos;
		}
		else
		{
			m_KowaretaTansuHikidashiObj.transform.localPosition = m_KowaretaTansuHikidashiPosBK;
		}
		m_KowaretaTansuBAKEObj.SetActive(false);

		// ネズミ（初期状態）
		Texture texture = Resources.Load("Original/Nezumi") as Texture;
		// Puts the awake texture back, because NezumiNeru may have swapped in the sleeping one on
		// an earlier visit.
		m_NezumiObj.transform.Find("Nezumi").GetComponent<SkinnedMeshRenderer>().material.mainTexture = texture;
	
		// ハナチョチン
		m_NezumiHanaChotinObj.SetActive(false);
	
		// cheese-1
		m_SetItemCheeseObj.SetActive(ApplicationController.eventInfo [EVENT_INFO.cheese_1] == EventInfo.ON 
									&& ApplicationController.eventInfo [EVENT_INFO.foundCheese_1] == EventInfo.OFF);
		// Cheese shows only while cheese_1 is ON and foundCheese_1 is OFF; its pose is reset on
		// every entry whether shown or not.
		m_SetItemCheeseObj.transform.localPosition = m_SetItemCheesePosBK;
		m_SetItemCheeseObj.transform.localRotation = m_SetItemCheeseRotateBK;
	
		// チーズのかけら
		m_CheeseKakeraObj.SetActive(false);
	
		// ネズミ・本・棺桶・ギミック
		if(ApplicationController.eventInfo [EVENT_INFO.foundCheese_1] == EventInfo.ON && 
			ApplicationController.eventInfo [EVENT_INFO.clearF5Puzzle] == EventInfo.OFF)
		{
			// ネズミ
			m_NezumiObj.transform.localPosition = m_NezumiPosBK;
			m_NezumiObj.transform.localRotation = m_NezumiRotateBK;
	
			// ネズミの扉
			m_NezumiTobiraObj.transform.localPosition = new Vector3(-3.6748f, 0.1581f, -3.3304f);
			// First of three cases. With foundCheese_1 ON and clearF5Puzzle OFF, the door stands
			// at 120 degrees and the book sits beside it at 0.7 scale; with clearF5Puzzle ON the
			// next branch wins whatever foundCheese_1 is; otherwise everything goes back to the
			// Awake backups.
			m_NezumiTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 120, 0));

			// 火の書
			m_BookOfFireObj.transform.localPosition = new Vector3(-3.805f, 0.13f, -3.22f);
			m_BookOfFireObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 50, 0));
			m_BookOfFireObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

			// サラの前を見ている状態
			RoomController.m_OnF5OpenNezumiTobira = true;
		}
		else if(ApplicationController.eventInfo [EVENT_INFO.clearF5Puzzle] == EventInfo.ON)
		{
			// サラの前を見ている状態
			if(RoomController.m_OnF5OpenNezumiTobira)
			{
				// Door angle follows the static flag, so it matches whether it was last left open
				// or closed.
				m_NezumiTobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 120, 0));
			}
			else
			{
				m_NezumiTobiraObj.transform.localRotation = m_NezumiTobiraRotateBK;
			}
			// The cleared state swaps in the sleeping mouse, book and cheese crumb.
			NezumiNeru();
		}
		else
		{
			// ネズミ
			m_NezumiObj.transform.localPosition = m_NezumiPosBK;
			m_NezumiObj.transform.localRotation = m_NezumiRotateBK;
			
			// ネズミの扉
			m_NezumiTobiraObj.transform.localRotation = m_NezumiTobiraRotateBK;
			
			// 火の書
			m_BookOfFireObj.transform.localPosition = m_BookOfFirePosBK;
			m_BookOfFireObj.transform.localRotation = m_BookOfFireRotateBK;

			// サラの前を見ている状態
			RoomController.m_OnF5OpenNezumiTobira = false;
		}

		// タイマツ
		if(ApplicationController.eventInfo [EVENT_INFO.clearF5Puzzle] == EventInfo.ON)
		{
			// After the puzzle, the torch effect is spawned; before it, every object tagged
			// EFFFire is returned to the Effect pool.
			FireTaimatsu();
		}
		else
		{
			// エフェクトを戻しておく
			GameObject[] wObj;
			wObj = GameObject.FindGameObjectsWithTag("EFFFire");
			for(int i = 0;i < wObj.Length;i++){
				// FindGameObjectsWithTag returns only active objects, so only fire effects
				// currently showing are despawned.
				PoolManager.Pools["Effect"].Despawn(wObj[i].transform);
			}
		}

		// 扉
		if(ApplicationController.eventInfo [EVENT_INFO.akenai] == EventInfo.OFF)
		{
			m_TobiraObj.transform.localRotation = m_TobiraRotateBK;
		}
		else
		{
			// Door is closed at its backed-up rotation while akenai is OFF and swung to -70
			// degrees once it is ON.
			m_TobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -70, 0));
		}

		// 棘
		m_IbaraObj.SetActive (ApplicationController.eventInfo [EVENT_INFO.akenai] == EventInfo.OFF);
		// Thorns show only while akenai is OFF, and the shader's _Progress is set to 1 on every
		// entry.
		m_IbaraObj.GetComponent<Renderer> ().material.SetFloat ("_Progress", 1);

		// ロウソク
		Transform prefab = PoolManager.Pools["Effect"].prefabs["Heya_Candle_Flame"];
		// Spawns a candle flame on every call, at a fixed world position.
		PoolManager.Pools["Effect"].Spawn(prefab, new Vector3(-4.1978f, 21.2306f, -0.5067f),Quaternion.identity);
	}

	// ネズミ 寝る
	private void NezumiNeru()
	{
		Texture texture = Resources.Load("Original/Nezumi_sleep") as Texture;
		m_NezumiObj.transform.Find("Nezumi").GetComponent<SkinnedMeshRenderer>().material.mainTexture = texture;

		// ネズミ（棺桶に隠れているところからは90°・扉から120°横向き）
		m_NezumiObj.transform.localPosition = new Vector3(-4.533f, 0.306f, -3.661f);
		m_NezumiObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 230, 0));
		// Plays the sleeping timeline each time this pose is applied.
		m_NezumiNeru.Play();

		// 火の書
		m_BookOfFireObj.transform.localPosition = new Vector3(-4.009f, 0.015f, -3.257f);
		m_BookOfFireObj.transform.localRotation = Quaternion.Euler(new Vector3(-90, -20.96f, 0));
		// Same 0.7 scale as the pre-clear book pose.
		m_BookOfFireObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

		// チーズのかけら
		m_CheeseKakeraObj.SetActive(true);
	}

	// タイマツをつける
	private void FireTaimatsu()
	{
		Transform prefab = PoolManager.Pools["Effect"].prefabs["EFF_Fire"];
		// Spawned at a fixed world position with no rotation.
		PoolManager.Pools["Effect"].Spawn(prefab, new Vector3(0.0f, 21.571f, 4.62f),Quaternion.identity);
	}

	// サラの上のチーズを表示
	private void DispSaraNoCheese()
	{
		m_SetItemCheeseObj.SetActive(true);
	}

	// サラの上のチーズを表示しない
	private void UnDispCheese()
	{
		m_SetItemCheeseObj.SetActive(false);
	}

	// ネズミの扉を閉める
	private void CloseNezumiDoor()
	{
		// The static flag guards the tween, so closing an already closed door does nothing.
		if(!RoomController.m_OnF5OpenNezumiTobira)return;
		
		RoomController.m_OnF5OpenNezumiTobira = false;
		StartCoroutine(CloseDoor());
	}

	// ネズミの扉を閉める
	private IEnumerator CloseDoor()
	{
		// The tween starts immediately; the single yield only lets the coroutine finish on the
		// next frame.
		m_NezumiTobiraObj.transform.DORotate (new Vector3 (0, 0, 0), 1.2f);
		yield return null;
	}

	// ネズミの扉を開ける
	private void OpenNezumiDoor()
	{
		if(RoomController.m_OnF5OpenNezumiTobira)return;
		
		// Set before the tween starts, so a second call during the 1.2-second rotation returns
		// early.
		RoomController.m_OnF5OpenNezumiTobira = true;
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenDoorSound");
		m_NezumiTobiraObj.transform.DORotate (new Vector3 (0, 120, 0), 1.2f);
	}

	// 先の部屋にチーズがあるムービー再生
	private void PlayAnimeNezumiCheeseAri()
	{
		// ムービー再生中は自動押し操作不可
		GameObject.FindWithTag("UIController").SendMessage("StartTimeLine");

		// Reset before Play so that on the next Update the polling block for this director runs.
		m_OnEnd = false;
		m_OnCheck = true;
		m_OnNezumiCheeseAri = true;
		m_NezumiCheeseAri.Play();
	}

	// ネズミが本と棺桶にはまったムービー
	private void PlayAnimeNezumiHonDozo()
	{
		// When this movie ends, Update saves foundCheese_1, marks the door open and shows the
		// ROOM2_FORWARD button.
		m_OnEnd = false;
		m_OnCheck = true;
		m_OnNezumiHonDozo = true;
		m_NezumiHonDozo.Play();
	}

	// 棺桶の修理
	private void RepairKowaretaTansu()
	{
		// 修理前の棺桶を非表示
		m_KowaretaTansuObj.SetActive(false);
		// 修理後の棺桶を表示
		m_KowaretaTansuNaottaObj.SetActive(true);
		// 引き出しを表示
		m_KowaretaTansuHikidashiObj.SetActive(true);

		// 効果音
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayRepairSound");

		// かなづちエフェクト
		Transform prefab = PoolManager.Pools["Effect"].prefabs["EFF_Repair"];
		// Spawned at a fixed world position, tilted 90 degrees about x.
		var tr = PoolManager.Pools["Effect"].Spawn(prefab,new Vector3(0, 21.531f, -3.12f),Quaternion.Euler(new Vector3(90,0,0)));
		// Forces unit scale on the pooled instance, since a reused transform may keep the scale it
		// had before.
		tr.localScale = new Vector3 (1, 1, 1);
	}

	// こわれたタンスの引き出しを開く
	private void OpenKowaretaTansuHikidashi()
	{
		// Static flag guard: opening twice does nothing, and SetInitRoom reads the same flag to
		// rebuild the open pose.
		if(RoomController.m_OnF5OpenKowaretaTansuHikidashi)return;
		
		RoomController.m_OnF5OpenKowaretaTansuHikidashi = true;
		// 効果音
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
		// Moves only local z over 0.8 seconds, to the value SetInitRoom uses for the open drawer.
		m_KowaretaTansuHikidashiObj.transform.DOLocalMoveZ (-3.068f, 0.8f);
	}

	// こわれたタンスの引き出しを閉じる
	private void CloseKowaretaTansuHikidashi()
	{
		if(!RoomController.m_OnF5OpenKowaretaTansuHikidashi)return;
		
		RoomController.m_OnF5OpenKowaretaTansuHikidashi = false;
		// 効果音
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
		// Returns to the z backed up in Awake; x and y are not touched.
		m_KowaretaTansuHikidashiObj.transform.DOLocalMoveZ (m_KowaretaTansuHikidashiPosBK.z, 0.8f);
	}
}
