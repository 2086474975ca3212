/*
 * Handles the Sippo button and the Migi and Hidari Taru buttons. Awake caches the Animator and the
 * Taru objects under RoomController's FloorRF child, and every later call uses those references.
 * All state lives in static ApplicationController fields (taruMigiStatus, taruHidariStatus,
 * eventInfo, itemInfo, selectMagic). A Sippo tap starts a coroutine that moves one unbroken Taru
 * to KOWARETA_MAKI_ARI after 0.5 s. The Taru buttons then take the MAKI, put a held TARU back, or
 * repair the Taru with SHURI, depending on KOWARETA_TARU_USED.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Screen110 : MonoBehaviour {

	private Animator m_SippoAnim;
	GameObject m_TaruMigiObj;
	GameObject m_TaruHidariObj;
	/// <summary>
	/// Each side has an intact object and a broken object. The intact one is active only at
	/// KOWARETENAI and the broken one only at KOWARETA_MAKI_ARI, so KOWARETA_MAKI_NASHI hides both.
	/// </summary>
	GameObject m_BreakTaruMigiObj;
	GameObject m_BreakTaruHidariObj;

	GameObject m_TaruHintObj;

	/// <summary>
	/// Stays true for the whole life of a Sippo coroutine. OnShippoButton ignores taps while it is
	/// set, so at most one of these coroutines runs at a time.
	/// </summary>
	private bool m_OnBitan;

	void Awake () {
		// Transform.Find returns null for a missing path, and the .gameObject or GetComponent call
		// on that null then throws. Each FloorRF path here must therefore match the scene.
		GameObject roomControllerObj = GameObject.FindWithTag("RoomController").gameObject;
		m_SippoAnim = roomControllerObj.transform.Find("FloorRF/RF_dragon_sippo").GetComponent<Animator>();
		m_TaruMigiObj = roomControllerObj.transform.Find("FloorRF/RF_taruMigi").gameObject;
		m_TaruHidariObj = roomControllerObj.transform.Find("FloorRF/RF_taruHidari").gameObject;
		m_BreakTaruMigiObj = roomControllerObj.transform.Find("FloorRF/RF_break_taruMigi").gameObject;
		m_BreakTaruHidariObj = roomControllerObj.transform.Find("FloorRF/RF_break_taruHidari").gameObject;
		m_TaruHintObj = roomControllerObj.transform.Find("FloorRF/RF_taru_hint").gameObject;
	}
	
	public void OnShippoButton() {
		if (m_OnBitan) {
			return;
		}
		// Breaks Migi first, then Hidari. With both already broken it still starts SippoBitanMigi,
		// which only plays the animation because its status check fails.
		if (ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETENAI) {
			StartCoroutine(SippoBitanMigi());
		} else if (ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETENAI) {
			StartCoroutine(SippoBitanHidari());
		} else {
			StartCoroutine(SippoBitanMigi());
		}
	}

	private IEnumerator SippoBitanMigi() {
		m_OnBitan = true;
		m_SippoAnim.SetTrigger("bitanMigi");
		yield return new WaitForSeconds(0.5f);

		// The status is checked after the 0.5 s wait. The steps then run in this order: save the
		// status, set the event flag, record the key location, play the sound.
		if (ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETENAI) {
			SaveTaruMigiStatus(Const.TaruStatus.KOWARETA_MAKI_ARI);
			ApplicationController.SaveEventInfoProc(Const.EventInfo.KOWARETA_TARU_MIGI_ON);
			CheckTaruKagi(Const.TaruKagiBasho.MIGI);
			GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
			audioMixerControllerObj.SendMessage("PlayKowareruTaruSound");
		}

		m_OnBitan = false;
	}

	/// <summary>
	/// Writes the status to the static field, stores it under TaruMigiStatus and flushes
	/// PlayerPrefs, all before updating the objects, so the saved value and the scene match.
	/// </summary>
	private void SaveTaruMigiStatus(int _status) {
		ApplicationController.taruMigiStatus = _status;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruMigiStatus, ApplicationController.taruMigiStatus);
		PlayerPrefs.Save();
		m_TaruMigiObj.SetActive(ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETENAI);
		m_BreakTaruMigiObj.SetActive(ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETA_MAKI_ARI);
	}

	/// <summary>
	/// Records where the key is, at most once. It returns while event index 7 is off (PutItemTaru
	/// sets it) or once TARU_NO_KAGI_OPEN is on. Example: with index 7 on, breaking Hidari and then
	/// Migi stores HIDARI, and the Migi break leaves it unchanged.
	/// </summary>
	private void CheckTaruKagi(int _kagiBasho) {
		if (ApplicationController.eventInfo[7] == Const.EventInfo.OFF) {
			return;
		}
		if (ApplicationController.eventInfo[Const.EventInfo.TARU_NO_KAGI_OPEN] == Const.EventInfo.ON) {
			return;
		}

		ApplicationController.SaveEventInfoProc(Const.EventInfo.TARU_NO_KAGI_OPEN);
		ApplicationController.taruKagiBasho = _kagiBasho;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruKagiBasho, ApplicationController.taruKagiBasho);
		PlayerPrefs.Save();

		GameObject roomControllerObj = GameObject.FindWithTag("RoomController").gameObject;
		// SendMessage looks up DispTaruNoKagi by name at run time, so a renamed receiver method
		// shows up only when this runs.
		roomControllerObj.transform.Find("FloorRF").SendMessage("DispTaruNoKagi");
	}

	private IEnumerator SippoBitanHidari() {
		m_OnBitan = true;
		m_SippoAnim.SetTrigger("bitanHidari");
		yield return new WaitForSeconds(0.5f);

		if (ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETENAI) {
			SaveTaruHidariStatus(Const.TaruStatus.KOWARETA_MAKI_ARI);
			ApplicationController.SaveEventInfoProc(Const.EventInfo.KOWARETA_TARU_HIDARI_ON);
			CheckTaruKagi(Const.TaruKagiBasho.HIDARI);
			m_TaruHintObj.SetActive(false);
			GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
			audioMixerControllerObj.SendMessage("PlayKowareruTaruSound");
		}

		m_OnBitan = false;
	}

	private void SaveTaruHidariStatus(int _status) {
		ApplicationController.taruHidariStatus = _status;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruHidariStatus, ApplicationController.taruHidariStatus);
		PlayerPrefs.Save();
		m_TaruHidariObj.SetActive(ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETENAI);
		m_BreakTaruHidariObj.SetActive(ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETA_MAKI_ARI);
	}

	/// <summary>
	/// While KOWARETA_TARU_USED is off there are three cases. KOWARETENAI does nothing.
	/// KOWARETA_MAKI_ARI gives the MAKI and becomes KOWARETA_MAKI_NASHI if GET_MAKI is off;
	/// otherwise it opens SCREEN_111 when the key was recorded on this side and not yet taken. Any
	/// other status puts back a selected TARU. Once the flag is on, only a broken Taru with SHURI
	/// selected is repaired.
	/// </summary>
	public void OnMigiButton() {
		if (ApplicationController.eventInfo[Const.EventInfo.KOWARETA_TARU_USED] == Const.EventInfo.OFF) {

			if (ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETENAI) {
				//何もしない
			} else if (ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETA_MAKI_ARI) {
				if (ApplicationController.eventInfo[Const.EventInfo.GET_MAKI] == Const.EventInfo.OFF) {
					//タルの中にある巻物を手に入れる
					GetItemMaki();
					SaveTaruMigiStatus(Const.TaruStatus.KOWARETA_MAKI_NASHI);
				} else if (ApplicationController.eventInfo[Const.EventInfo.TARU_NO_KAGI_GET] == Const.EventInfo.OFF) {
					if (ApplicationController.taruKagiBasho == Const.TaruKagiBasho.MIGI) {
						GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
						panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_111); //タルの横へ
					}
				}
			} else {
				//手に持っているタルを置く
				if (ApplicationController.itemInfo[Const.Item.TARU] != Const.ItemInfo.SELECT_ITEM) {
					return;
				}
				// The put-back is reached only when TARU is the selected item. PutItemTaru removes
				// that item and sets event index 7 before the status returns to KOWARETENAI.
				PutItemTaru();
				SaveTaruMigiStatus(Const.TaruStatus.KOWARETENAI);
			}

		} else { //シュリ・修理する
			if (ApplicationController.taruMigiStatus == Const.TaruStatus.KOWARETENAI) {
				//何もしない
				return;
			}
			if (ApplicationController.selectMagic[Const.Magic.SHURI]) {
				SaveTaruMigiStatus(Const.TaruStatus.KOWARETENAI);

				GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
				audioMixerControllerObj.SendMessage("PlayRepairSound");
				// The pooled repair effect spawns at a fixed world position and rotation, and its
				// scale is set to 1 afterwards. The Hidari handler uses the same position except
				// for z.
				Transform eff = PoolManager.Pools["Effect"].prefabs["EFF_Repair"];
				Transform spawned = PoolManager.Pools["Effect"].Spawn(eff, new Vector3(2.734f, 25.79f, -1.547f), Quaternion.Euler(90f, 0, 0));
				spawned.transform.localScale = new Vector3(1f, 1f, 1f);

				ApplicationController.SaveEventInfoProc(Const.EventInfo.TARU_MIGI_SHURI_ON);
			}
		}
	}

	private void GetItemMaki() {
		GameObject itemControllerObj = GameObject.FindWithTag("ItemController").gameObject;
		itemControllerObj.SendMessage("GetItem", Const.Item.MAKI);
		ApplicationController.SaveEventInfoProc(Const.EventInfo.GET_MAKI);
	}

	private void PutItemTaru() {
		GameObject itemControllerObj = GameObject.FindWithTag("ItemController").gameObject;
		itemControllerObj.SendMessage("DeleteItem", Const.Item.TARU);
		ApplicationController.SaveEventInfoProc(7);
	}

	/// <summary>
	/// Mirrors OnMigiButton with SCREEN_112 and HIDARI, except in repair mode. There an unbroken
	/// Hidari Taru opens SCREEN_113 instead of doing nothing, and a repair also shows the hint
	/// object again.
	/// </summary>
	public void OnHidariButton() {
		if (ApplicationController.eventInfo[Const.EventInfo.KOWARETA_TARU_USED] == Const.EventInfo.OFF) {

			if (ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETENAI) {
				//何もしない
			} else if (ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETA_MAKI_ARI) {
				if (ApplicationController.eventInfo[Const.EventInfo.GET_MAKI] == Const.EventInfo.OFF) {
					//タルの中にある巻物を手に入れる
					GetItemMaki();
					SaveTaruHidariStatus(Const.TaruStatus.KOWARETA_MAKI_NASHI);
				} else if (ApplicationController.eventInfo[Const.EventInfo.TARU_NO_KAGI_GET] == Const.EventInfo.OFF) {
					if (ApplicationController.taruKagiBasho == Const.TaruKagiBasho.HIDARI) {
						GameObject panelWallObj = GameObject.FindWithTag("PanelWall").gameObject;
						panelWallObj.SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_112); //タルの横へ
					}
				}
			} else {
				//手に持っているタルを置く
				if (ApplicationController.itemInfo[Const.Item.TARU] != Const.ItemInfo.SELECT_ITEM) {
					return;
				}
				PutItemTaru();
				SaveTaruHidariStatus(Const.TaruStatus.KOWARETENAI);
			}
		} else { //シュリ・修理する
			if (ApplicationController.taruHidariStatus == Const.TaruStatus.KOWARETENAI) {
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNumber.SCREEN_113);
				return;
			}
			if (ApplicationController.selectMagic[Const.Magic.SHURI]) {
				SaveTaruHidariStatus(Const.TaruStatus.KOWARETENAI);

				m_TaruHintObj.SetActive(true); //ヒントを表示する

				GameObject audioMixerControllerObj = GameObject.FindWithTag("AudioMixerController").gameObject;
				audioMixerControllerObj.SendMessage("PlayRepairSound");
				Transform eff = PoolManager.Pools["Effect"].prefabs["EFF_Repair"];
				Transform spawned = PoolManager.Pools["Effect"].Spawn(eff, new Vector3(2.734f, 25.79f, 0.486f), Quaternion.Euler(90f, 0, 0));
				spawned.transform.localScale = new Vector3(1f, 1f, 1f);

				ApplicationController.SaveEventInfoProc(Const.EventInfo.TARU_HIDARI_SHURI_ON);
			}
		}
	}
}
