/*
 * This cauldron screen brews two potions from items. A tap checks the red recipe until the red
 * potion event is set, then the blue recipe. A matching selected ingredient is consumed, its event
 * is saved, the move buttons are hidden, and a coroutine drops an animated model into the pot with
 * a splash. After each drop the recipe check grants the potion once all three of its ingredient
 * events are on, then shows the move buttons again. The screen also pauses HASHIRU_TANSU while it
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using Const;

/// <summary>
/// 画面内配置(Screen422)スクリプト
/// </summary>
public class Screen422 : MonoBehaviour
{
	/// <summary>
	/// This is found only outside hint mode and stays null otherwise, which OnDestroy checks.
	/// </summary>
	private GameObject m_HashiruTansuObj;

	/// <summary>
	/// The class derives from MonoBehaviour, so Start calls no base start and only pauses
	/// HASHIRU_TANSU.
	/// </summary>
	private void Start()
	{
		if (ApplicationController.onHint == false)
		{
			m_HashiruTansuObj = GameObject.FindWithTag(Tag.HASHIRU_TANSU);
			m_HashiruTansuObj.SendMessage(Message.STOP_RUN_SET_POSITION);
		}
	}

	/// <summary>
	/// The resume message is sent only when Start found the object.
	/// </summary>
	private void OnDestroy()
	{
		if (ApplicationController.onHint == false)
		{
			if (m_HashiruTansuObj != null)
			{
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Red ingredients are accepted until the red potion event is on, then blue ones until the blue
	/// event is on. Once both events are on, the tap does nothing.
	/// </summary>
	public void OnKamaButton()
	{
		// 赤ポーション
		if (ApplicationController.eventInfo[EventInfo.SAVE_KAMA_REDPOTION] == EventInfo.OFF)
		{
			CheckRedPotionZairyo();
		}
		// 青ポーション
		else if (ApplicationController.eventInfo[EventInfo.SAVE_KAMA_BLUEPOTION] == EventInfo.OFF)
		{
			CheckBluePotionZairyo();
		}
	}

	/// <summary>
	/// 赤ポーションアイテムチェック
	/// </summary>
	private void CheckRedPotionZairyo()
	{
		// Items are tested in the order KUMONOSU, HONE, PIXIE_HANE, and the first one that is the
		// selected item is consumed. Its event is saved before the animation starts, so the later
		// recipe check already sees it.
		if (ApplicationController.itemInfo[Item.KUMONOSU] == ItemInfo.SELECT_ITEM)
		{
			// The move buttons stay hidden for the whole drop, and CheckChogoRedPotion shows them
			// again at its end.
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_CHOGO_KUMONOSU);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.KUMONOSU);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.SET_NEKO_STAMP);
			StartCoroutine(ChogoKumonosu());
		}
		else if (ApplicationController.itemInfo[Item.HONE] == ItemInfo.SELECT_ITEM)
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_CHOGO_HONE);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.HONE);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.SET_NEKO_STAMP);
			StartCoroutine(ChogoHone());
		}
		else if (ApplicationController.itemInfo[Item.PIXIE_HANE] == ItemInfo.SELECT_ITEM)
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_CHOGO_PIXSIE_HANE);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.PIXIE_HANE);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.SET_NEKO_STAMP);
			StartCoroutine(ChogoPixieHane());
		}
	}

	/// <summary>
	/// くもの巣を入れるアニメ
	/// </summary>
	private IEnumerator ChogoKumonosu()
	{
		// The prefab is loaded from Resources and instantiated without a parent, so the local
		// position and rotation set here are its world placement.
		GameObject ChogoAnimeObj = Instantiate(Resources.Load("Original/anime_kumonosu")) as GameObject;
		ChogoAnimeObj.transform.localPosition = new Vector3(2.568f, 12.148f, -0.866f);
		ChogoAnimeObj.transform.localRotation = Quaternion.Euler(new Vector3(-45.0f, -90.0f, 0.0f));

		// The sequence first moves the object in x and z to (3.561, 12.148, -0.769), then down in
		// y to 11.197, each step over 0.5 s, so it takes one second in all.
		Sequence seq = DOTween.Sequence();
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 12.148f, -0.769f), 0.5f));
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 11.197f, -0.769f), 0.5f));

		// The splash fires at 0.7 s, partway through the downward step, and the object is
		// destroyed at 0.7 + 0.3 = 1.0 s, about when the sequence ends.
		yield return new WaitForSeconds(0.7f);

		DispEffectSplash();

		yield return new WaitForSeconds(0.3f);

		Destroy(ChogoAnimeObj);

		// The recipe check runs as its own coroutine after the animation object is gone.
		StartCoroutine(CheckChogoRedPotion());
	}

	/// <summary>
	/// 水滴発生
	/// </summary>
	private void DispEffectSplash()
	{
		// Plays the drop sound and spawns the splash effect from the EFFECT pool at a fixed
		// position, rotated -90 degrees about x.
		GameObject.FindWithTag(Tag.AUDIO_MIXER_CONTROLLER).SendMessage(Message.PLAY_DROP_ITEM_KAMA_SOUND);
		// The prefab transform is looked up in the pool by resource name, and Spawn then places an
		// instance of it.
		Transform inst_tr = PoolManager.Pools[PoolKind.EFFECT].prefabs[ResourceName.EFF_KAMA_SPLASH];
		PoolManager.Pools[PoolKind.EFFECT].Spawn(inst_tr, new Vector3(3.668f, 11.453f, -0.729f), Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f)));
	}

	/// <summary>
	/// 赤ポーションが出来たか確認
	/// </summary>
	private IEnumerator CheckChogoRedPotion()
	{
		// The potion needs all three red ingredient events on, in any order of drops. For example,
		// after only KUMONOSU and HONE the else branch runs and just waits a frame.
		if (ApplicationController.eventInfo[EventInfo.SAVE_KAMA_CHOGO_KUMONOSU] == EventInfo.ON
			&& ApplicationController.eventInfo[EventInfo.SAVE_KAMA_CHOGO_HONE] == EventInfo.ON
			&& ApplicationController.eventInfo[EventInfo.SAVE_KAMA_CHOGO_PIXSIE_HANE] == EventInfo.ON)
		{
			// This inner check stops the potion from being granted twice: the event is saved
			// before the 0.8 s wait, and the item is given after it.
			if (ApplicationController.eventInfo[EventInfo.SAVE_KAMA_REDPOTION] == EventInfo.OFF)
			{
				ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_REDPOTION);
				yield return new WaitForSeconds(0.8f);
				GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.GET_ITEM, Item.POTION_RED);
			}
		}
		else
		{
			// When the recipe is incomplete, the coroutine waits one frame before showing the move
			// buttons.
			yield return null;
		}

		// Every path reaches this line, which restores the move buttons hidden when the ingredient
		// was taken.
		GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.DISP_MOVE_BUTTON);
	}

	/// <summary>
	/// 骨を入れるアニメ
	/// </summary>
	private IEnumerator ChogoHone()
	{
		// This is the same timed drop as ChogoKumonosu, using the anime_hone prefab rotated 90
		// degrees about x.
		GameObject ChogoAnimeObj = Instantiate(Resources.Load("Original/anime_hone")) as GameObject;
		ChogoAnimeObj.transform.localPosition = new Vector3(2.568f, 12.148f, -0.866f);
		ChogoAnimeObj.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));

		Sequence seq = DOTween.Sequence();
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 12.148f, -0.769f), 0.5f));
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 11.197f, -0.769f), 0.5f));

		yield return new WaitForSeconds(0.7f);

		DispEffectSplash();

		yield return new WaitForSeconds(0.3f);

		Destroy(ChogoAnimeObj);
		StartCoroutine(CheckChogoRedPotion());
	}

	/// <summary>
	/// ピクシーの羽を入れるアニメ
	/// </summary>
	private IEnumerator ChogoPixieHane()
	{
		// This is the same timed drop, using the anime_pixie_hane prefab rotated -30 degrees about
		// x and -90 about y.
		GameObject ChogoAnimeObj = Instantiate(Resources.Load("Original/anime_pixie_hane")) as GameObject;
		ChogoAnimeObj.transform.localPosition = new Vector3(2.568f, 12.148f, -0.866f);
		ChogoAnimeObj.transform.localRotation = Quaternion.Euler(new Vector3(-30.0f, -90.0f, 0.0f));

		Sequence seq = DOTween.Sequence();
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 12.148f, -0.769f), 0.5f));
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 11.197f, -0.769f), 0.5f));

		yield return new WaitForSeconds(0.7f);

		DispEffectSplash();

		yield return new WaitForSeconds(0.3f);

		Destroy(ChogoAnimeObj);
		StartCoroutine(CheckChogoRedPotion());
	}

	/// <summary>
	/// 青ポーションアイテムチェック
	/// </summary>
	private void CheckBluePotionZairyo()
	{
		// Blue ingredients are tested in the order DRAGON_UROKO, JEWEL, MANDRAKE, with the same
		// consume, save and hide steps as the red ones.
		if (ApplicationController.itemInfo[Item.DRAGON_UROKO] == ItemInfo.SELECT_ITEM)
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_CHOGO_DRAGON_UROKO);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.DRAGON_UROKO);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.SET_NEKO_STAMP);
			StartCoroutine(ChogoUroko());
		}
		else if (ApplicationController.itemInfo[Item.JEWEL] == ItemInfo.SELECT_ITEM)
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_CHOGO_JEWEL);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.JEWEL);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.SET_NEKO_STAMP);
			StartCoroutine(ChogoJewel());
		}
		else if (ApplicationController.itemInfo[Item.MANDRAKE] == ItemInfo.SELECT_ITEM)
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.UN_DISP_MOVE_BUTTON);
			// EventInfo更新
			ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_CHOGO_MANDRAKE);
			GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.DELETE_ITEM, Item.MANDRAKE);
			GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F").SendMessage(Message.SET_NEKO_STAMP);
			StartCoroutine(ChogoMandrake());
		}
	}

	/// <summary>
	/// ドラゴンウロコを入れるアニメ
	/// </summary>
	private IEnumerator ChogoUroko()
	{
		// This is the same timed drop as the red ingredients; the three blue animations differ
		// only in the prefab they load.
		GameObject ChogoAnimeObj = Instantiate(Resources.Load("Original/anime_dragon_uroko")) as GameObject;
		ChogoAnimeObj.transform.localPosition = new Vector3(2.568f, 12.148f, -0.866f);
		ChogoAnimeObj.transform.localRotation = Quaternion.Euler(new Vector3(-45.0f, -90.0f, 0.0f));

		Sequence seq = DOTween.Sequence();
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 12.148f, -0.769f), 0.5f));
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 11.197f, -0.769f), 0.5f));

		yield return new WaitForSeconds(0.7f);

		DispEffectSplash();

		yield return new WaitForSeconds(0.3f);

		Destroy(ChogoAnimeObj);
		// The drop ends in the blue recipe check, not the red one.
		StartCoroutine(CheckChogoBluePotion());
	}

	/// <summary>
	/// ジュエルを入れるアニメ
	/// </summary>
	private IEnumerator ChogoJewel()
	{
		GameObject ChogoAnimeObj = Instantiate(Resources.Load("Original/anime_jewel")) as GameObject;
		ChogoAnimeObj.transform.localPosition = new Vector3(2.568f, 12.148f, -0.866f);
		ChogoAnimeObj.transform.localRotation = Quaternion.Euler(new Vector3(-45.0f, -90.0f, 0.0f));

		Sequence seq = DOTween.Sequence();
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 12.148f, -0.769f), 0.5f));
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 11.197f, -0.769f), 0.5f));

		yield return new WaitForSeconds(0.7f);

		DispEffectSplash();

		yield return new WaitForSeconds(0.3f);

		Destroy(ChogoAnimeObj);
		StartCoroutine(CheckChogoBluePotion());
	}

	/// <summary>
	/// マンドレイクを入れるアニメ
	/// </summary>
	private IEnumerator ChogoMandrake()
	{
		GameObject ChogoAnimeObj = Instantiate(Resources.Load("Original/anime_mandrake")) as GameObject;
		ChogoAnimeObj.transform.localPosition = new Vector3(2.568f, 12.148f, -0.866f);
		ChogoAnimeObj.transform.localRotation = Quaternion.Euler(new Vector3(-45.0f, -90.0f, 0.0f));

		Sequence seq = DOTween.Sequence();
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 12.148f, -0.769f), 0.5f));
		seq.Append(ChogoAnimeObj.transform.DOLocalMove(new Vector3(3.561f, 11.197f, -0.769f), 0.5f));

		yield return new WaitForSeconds(0.7f);

		DispEffectSplash();

		yield return new WaitForSeconds(0.3f);

		Destroy(ChogoAnimeObj);
		StartCoroutine(CheckChogoBluePotion());
	}

	/// <summary>
	/// 青ポーションが出来たか確認
	/// </summary>
	private IEnumerator CheckChogoBluePotion()
	{
		// The blue potion needs the DRAGON_UROKO, JEWEL and MANDRAKE events all on. POTION_BLUE is
		// granted once, 0.8 s after the blue potion event is saved.
		if (ApplicationController.eventInfo[EventInfo.SAVE_KAMA_CHOGO_DRAGON_UROKO] == EventInfo.ON
			&& ApplicationController.eventInfo[EventInfo.SAVE_KAMA_CHOGO_JEWEL] == EventInfo.ON
			&& ApplicationController.eventInfo[EventInfo.SAVE_KAMA_CHOGO_MANDRAKE] == EventInfo.ON)
		{
			if (ApplicationController.eventInfo[EventInfo.SAVE_KAMA_BLUEPOTION] == EventInfo.OFF)
			{
				ApplicationController.SaveEventInfoProc(EventInfo.SAVE_KAMA_BLUEPOTION);
				yield return new WaitForSeconds(0.8f);
				GameObject.FindWithTag(Tag.ITEM_CONTROLLER).SendMessage(Message.GET_ITEM, Item.POTION_BLUE);
			}
		}
		else
		{
			yield return null;
		}

		// Restores the move buttons hidden by CheckBluePotionZairyo.
		GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.DISP_MOVE_BUTTON);
	}
}
