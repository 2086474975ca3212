/*
 * Runs a zoomed gear puzzle on a book. Three gears sit in four slots: one tap lifts a gear, and a
 * second tap puts it down or swaps it. Placing a fourth gear from the held item unlocks the book
 * and plays its opening. Slot contents live in ApplicationController.shikakeHagurumaSlot (slot
 * index to gear index, 9 for empty) and are saved on each placement through SetSlotHaguruma, while
 * m_PickUpHaguruma holds the lifted gear. Taps go from OnButton1–4 through ButtonProc to
 * SetEmptySlotHaguruma or ChangeSlotHaguruma, and only OnButton4 creates gear 4. Once
 * JIKEN_HARI_STATUS is not OFF, Awake skips the puzzle and goes straight to OpenBook.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ShikakeBookOfTimeBoard : MonoBehaviour
{
    private GameObject m_CloseButtonObj;   // 閉じるボタンオブジェクト
    private GameObject m_CloseImageObj;    // 閉じるボタンの閉じるイメージオブジェクト
    private GameObject[] m_HagurumaObj = new GameObject[4];            // ボタン(1～4)のオブジェクト
    /// <summary>
    /// Filled only for gears 1–3 in Awake, and indexed by gear number when ChangeSlotHaguruma lifts
    /// a gear.
    /// </summary>
    private GameObject[] m_HagurumaOutlinePrefab = new GameObject[3];  // Hagurumaの枠線プレハブ
    private GameObject m_HagurumaOutlineObj;    // Hagurumaの枠線オブジェクト
    private GameObject m_BookObj;          // 時の本オブジェクト（予備用）
    private GameObject animeBookObj;       // 時の本オブジェクト
    /// <summary>
    /// Gear indexes 0–3 mean a gear is lifted; HAGURUMA_NASHI (9) means none is, and the slot table
    /// uses the same value for an empty slot.
    /// </summary>
    private int m_PickUpHaguruma;          // 選択したHagurumaに 9:なし
    private const int SLOT1 = 0;           // スロット１
    private const int SLOT2 = 1;           // スロット２
    private const int SLOT3 = 2;           // スロット３
    private const int SLOT4 = 3;           // スロット４
    private const int HAGURUMA1 = 0;       // 歯車１
    private const int HAGURUMA2 = 1;       // 歯車２
    private const int HAGURUMA3 = 2;       // 歯車３
    private const int HAGURUMA4 = 3;       // 歯車４
    private const int HAGURUMA_NASHI = 9;  // 歯車なし
    private bool m_OnButton;               // ボタンが押下されているとき true
    /// <summary>
    /// Indexed by slot number, not gear number, so a gear takes the position of whichever slot it
    /// is placed in.
    /// </summary>
    private readonly Vector3[] HAGURUMA_POS = new Vector3[] {

		// スロット座標
		new Vector3(-0.1063f, -7.7561f,  1.887f),	  // 左上座標
		new Vector3(0.1427f,  -7.9823f,  1.887f),	  // 右上座標
		new Vector3(-0.1281f, -7.9842f,  1.887f),	  // 左下座標
		new Vector3(0.0970f,  -7.5944f,  1.887f)	  // 右下座標
	};

    /// <summary>
    /// Used instead of HAGURUMA_POS when ApplicationController.onAspect919 is set, together with
    /// scale 1 instead of 1.2.
    /// </summary>
    private readonly Vector3[] HAGURUMA_POS_ASPECT919 = new Vector3[]
    {
        // アスペクト比919用スロット座標
        // スロット座標
		new Vector3(-0.096f,  -7.802f,  1.887f),	  // 左上座標
		new Vector3(0.113f,  -7.991f,  1.887f),	  // 右上座標
		new Vector3(-0.114f, -7.991f,  1.887f),	  // 左下座標
		new Vector3(0.073f,  -7.667f,  1.887f)	  // 右下座標
    };

    /// <summary>
    /// Set only when OnButton4 solves the puzzle in this session, so reopening an already solved
    /// board never spawns the extra image in OpenBook.
    /// </summary>
    private bool m_OnOpenFirst;            // 初回オープン中のとき true

    // 開始
    void Awake()
    {
        m_CloseButtonObj = transform.Find("CloseButton").gameObject;
        m_CloseImageObj = transform.Find("CloseButton/CloseImage").gameObject;

        // メニューボタン非表示
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButtonForZoomBoard");

        // アイテム背後にアラーム表示
        GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);

        // The puzzle is built only while the event is OFF; any other value means it was solved
        // before, so the else branch just replays the opening.
        if (ApplicationController.eventInfo[Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.OFF)
        {
            // 本
            m_BookObj = Instantiate(Resources.Load("Original/ShikakeBookOfTime")) as GameObject;
            m_BookObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            if (ApplicationController.onAspect919)
            {
                // アスペクト比が919のとき
                m_BookObj.transform.localPosition = new Vector3(-0.311f, -7.827f, 1.948f);
                m_BookObj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
			    m_BookObj.transform.localPosition = new Vector3(-0.365f, -7.788f, 1.948f);
			    m_BookObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            // 歯車１
            m_HagurumaObj[HAGURUMA1] = Instantiate(Resources.Load("Original/ShikakeBookOfTimeHaguruma1")) as GameObject;
            // Scans the saved slot table for the slot holding this gear. If no slot holds it, the
            // gear keeps its prefab transform. When a slot does hold it, SetSlotHaguruma writes
            // the same value back and saves again.
            for (int i = 0; i < ApplicationController.shikakeHagurumaSlot.Length; i++)
            {
                if (ApplicationController.shikakeHagurumaSlot[i] == HAGURUMA1)
                {
                    SetSlotHaguruma(i, HAGURUMA1);
                    break;
                }
            }

            // 歯車２
            m_HagurumaObj[HAGURUMA2] = Instantiate(Resources.Load("Original/ShikakeBookOfTimeHaguruma2")) as GameObject;
            for (int i = 0; i < ApplicationController.shikakeHagurumaSlot.Length; i++)
            {
                if (ApplicationController.shikakeHagurumaSlot[i] == HAGURUMA2)
                {
                    SetSlotHaguruma(i, HAGURUMA2);
                    break;
                }
            }

            // 歯車３
            m_HagurumaObj[HAGURUMA3] = Instantiate(Resources.Load("Original/ShikakeBookOfTimeHaguruma3")) as GameObject;
            for (int i = 0; i < ApplicationController.shikakeHagurumaSlot.Length; i++)
            {
                if (ApplicationController.shikakeHagurumaSlot[i] == HAGURUMA3)
                {
                    SetSlotHaguruma(i, HAGURUMA3);
                    break;
                }
            }

            // 歯車枠線プレハブ
            m_HagurumaOutlinePrefab[HAGURUMA1] = Resources.Load("Original/Haguruma_outline1") as GameObject;
            m_HagurumaOutlinePrefab[HAGURUMA2] = Resources.Load("Original/Haguruma_outline2") as GameObject;
            // Gear 4 has no outline entry here, so only gears 1–3 get an outline when lifted.
            m_HagurumaOutlinePrefab[HAGURUMA3] = Resources.Load("Original/Haguruma_outline3") as GameObject;

            // 歯車なし
            m_PickUpHaguruma = HAGURUMA_NASHI;

            // 南京錠ロック
            transform.Find("LockImageObj").SendMessage("LockKey");
        }
        else
        {
            // 画面タッチロック
            ApplicationController.onMoveLock = true;

            // 南京錠非表示
            transform.Find("LockImageObj").gameObject.SetActive(false);

            // The screen stays locked until OpenBook finishes its three-second wait and clears
            // onMoveLock.
            StartCoroutine(OpenBook());
        }
    }

    // スロットに歯車を設定する
    void SetSlotHaguruma(int _slot, int _haguruma)
    {
        // Sets position, scale and rotation from the slot tables, so calling this also drops a
        // lifted gear back from z 1.5 to the slot's depth.
        if (ApplicationController.onAspect919)
        {
            // アスペクト比919
            m_HagurumaObj[_haguruma].transform.localPosition = HAGURUMA_POS_ASPECT919[_slot];
            m_HagurumaObj[_haguruma].transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            m_HagurumaObj[_haguruma].transform.localPosition = HAGURUMA_POS[_slot];
            m_HagurumaObj[_haguruma].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        m_HagurumaObj[_haguruma].transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));

        // Only the target slot is written. Callers must clear or overwrite the gear's previous
        // slot themselves, or the gear would appear in two slots.
        ApplicationController.shikakeHagurumaSlot[_slot] = _haguruma;
        // Saves after each placement, so a swap in ChangeSlotHaguruma saves twice.
        ApplicationController.SaveShikakeProc();
    }

    // スロット１
    public void OnButton1()
    {
        // ボタン1押下
        ButtonProc(SLOT1);
    }

    // スロットのボタン処理
    void ButtonProc(int _slot)
    {
        // 時の本正解オープン中のとき
        if (ApplicationController.eventInfo[Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.ON)
        {
            // Once the book has been opened, slot taps are ignored.
            return;
        }

        // 押下したスロットに歯車がないとき
        if (ApplicationController.shikakeHagurumaSlot[_slot] == HAGURUMA_NASHI)
        {
            // スロットに歯車を設定する
            SetEmptySlotHaguruma(_slot);
        }
        // 押下したスロットに歯車が設定されているとき
        else
        {
            // 押下したスロットが選択した歯車のとき
            if (ApplicationController.shikakeHagurumaSlot[_slot] == m_PickUpHaguruma)
            {
                // 押下した歯車を元の位置に戻す
                if (ApplicationController.onAspect919)
                {
                    // アスペクト比919
                    m_HagurumaObj[ApplicationController.shikakeHagurumaSlot[_slot]].transform.localPosition = HAGURUMA_POS_ASPECT919[_slot];
                    // Putting the lifted gear back into its own slot: the position comes from the
                    // slot table again, which undoes the raised z set in ChangeSlotHaguruma.
                    m_HagurumaObj[ApplicationController.shikakeHagurumaSlot[_slot]].transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    // Same reset for the 1.2-scale layout.
                    m_HagurumaObj[ApplicationController.shikakeHagurumaSlot[_slot]].transform.localPosition = HAGURUMA_POS[_slot];
                    m_HagurumaObj[ApplicationController.shikakeHagurumaSlot[_slot]].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                }

                // 歯車選択を解除する
                m_PickUpHaguruma = HAGURUMA_NASHI;

                // 歯車枠線を削除する
                DeleteHagurumaOutline();

                // 歯車を置いた（入れ替えた）音
                PlaySetHagurumaSound();
            }
            else
            {
                // 押下したスロットの歯車を選択する
                ChangeSlotHaguruma(_slot);
            }
        }
    }

    // 歯車を置いた音
    void PlaySetHagurumaSound()
    {
        // The same sound is sent for pick, place, swap and refused moves alike.
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySetHagurumaSound");
    }

    // スロットに歯車をセットする
    void SetEmptySlotHaguruma(int _slot)
    {
        // 歯車が選択されていないときなにもしない
        if (m_PickUpHaguruma == HAGURUMA_NASHI)
        {
            // A tap on an empty slot does nothing when no gear is lifted.
            return;
        }
        
        // 押下したスロットの左上、右上スロットに置くか
        if (m_PickUpHaguruma <= _slot)
        {
            // 選択した歯車を現在のスロットから削除する
            for (int i = 0; i < ApplicationController.shikakeHagurumaSlot.Length; i++)
            {
                // Reached only when the lifted gear's index is no greater than the slot index, so
                // gear k may go only into slot k or a later one. For example, gear 2 (index 1) may
                // go to slots 2–4 but not to slot 1. The old slot is cleared here without saving;
                // SetSlotHaguruma below saves both changes.
                if (ApplicationController.shikakeHagurumaSlot[i] == m_PickUpHaguruma)
                {
                    ApplicationController.shikakeHagurumaSlot[i] = HAGURUMA_NASHI;
                    break;
                }
            }

            // 現在のスロットに歯車を移動する
            SetSlotHaguruma(_slot, m_PickUpHaguruma);

            // 歯車を置いた音
            PlaySetHagurumaSound();

            // 歯車選択を解除する
            m_PickUpHaguruma = HAGURUMA_NASHI;

            // 歯車枠線を削除する
            DeleteHagurumaOutline();
        }
        else
        {
            // 歯車を置けない音
            PlaySetHagurumaSound();
        }
    }

    // スロットの歯車を交換する
    void ChangeSlotHaguruma(int _slot)
    {
        // 歯車が選択されていないとき
        if (m_PickUpHaguruma == HAGURUMA_NASHI)
        {
            // 現在のスロットの歯車を選択する
            m_PickUpHaguruma = ApplicationController.shikakeHagurumaSlot[_slot];

            // 歯車を浮かせる
            Vector3 pos = m_HagurumaObj[m_PickUpHaguruma].transform.localPosition;
            // Lifts the gear toward the camera by fixing z at 1.5 while x and y stay at the slot's
            // position.
            pos.z = 1.5f;
            m_HagurumaObj[m_PickUpHaguruma].transform.localPosition = pos;

            // 歯車枠線を浮かせる
            Vector3 pos_outline = pos;
            // The outline sits 0.1 behind the raised gear at z 1.6, so the gear draws in front of
            // it.
            pos_outline.z += 0.1f;
            // Keeps one outline in m_HagurumaOutlineObj; DeleteHagurumaOutline removes it when the
            // gear is put down.
            m_HagurumaOutlineObj = Instantiate(m_HagurumaOutlinePrefab[m_PickUpHaguruma]) as GameObject;
            m_HagurumaOutlineObj.transform.localPosition = pos_outline;
            m_HagurumaOutlineObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            if (ApplicationController.onAspect919)
            {
                // アスペクト比919
                m_HagurumaOutlineObj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                m_HagurumaOutlineObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }

            // 歯車を選択した音
            PlaySetHagurumaSound();
        }
        // 歯車が選択されているとき（選択を解除する前に歯車を選択しているとき）
        else
        {
            // 押下したスロットの左上、右上スロットを入れ替えるか
            if (m_PickUpHaguruma <= _slot)
            {
                // 現在のスロットの歯車を控える
                int old_haguruma = ApplicationController.shikakeHagurumaSlot[_slot];

                // 選択した歯車のスロットを調べる
                int old_slot = 0;
                // Finds the slot the lifted gear came from; old_slot stays 0 if the gear is not
                // found in the table.
                for (int i = 0; i < ApplicationController.shikakeHagurumaSlot.Length; i++)
                {
                    if (ApplicationController.shikakeHagurumaSlot[i] == m_PickUpHaguruma)
                    {
                        old_slot = i;
                        break;
                    }
                }

                // The displaced gear would move to old_slot, so the same index rule is checked for
                // it. Example: gear index 0 lifted from slot 2, tapping slot 3 that holds gear 1
                // passes, because 1 > 2 is false, and the gears swap. Gear index 1 lifted from
                // slot 1, tapping slot 2 that holds gear 2, fails because 2 > 1.
                if (old_haguruma > old_slot)
                {
                    // こちらにしか移動できないので何もしない
                    PlaySetHagurumaSound();
                    // Refused: the gear stays lifted and its outline remains.
                    return;
                }

                // 押下したスロットに選択した歯車を置く
                SetSlotHaguruma(_slot, m_PickUpHaguruma);

                // 現在のスロットに選択した歯車とは別の歯車を置く
                SetSlotHaguruma(old_slot, old_haguruma);

                // 歯車選択を解除する
                m_PickUpHaguruma = HAGURUMA_NASHI;

                // 歯車枠線を削除する
                DeleteHagurumaOutline();

                // 歯車を交換した音
                PlaySetHagurumaSound();
            }
            else
            {
                // 歯車を移動できない音
                PlaySetHagurumaSound();
            }
        }
    }

    // 歯車枠線削除
    void DeleteHagurumaOutline()
    {
        // Guards the case where no gear was lifted, so this can also run from OnDestroy.
        if (m_HagurumaOutlineObj != null)
        {
            Destroy(m_HagurumaOutlineObj);
        }
    }

    // スロット２
    public void OnButton2()
    {
        // ボタン2押下
        ButtonProc(SLOT2);
    }

    // スロット３
    public void OnButton3()
    {
        // ボタン3押下
        ButtonProc(SLOT3);
    }

    // スロット４
    public void OnButton4()
    {
        // 時の本正解オープン中のとき
        if (ApplicationController.eventInfo[Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.ON)
        {
            // Once the book has been opened, taps on slot 4 are ignored, just as in ButtonProc.
            return;
        }

        // 歯車はまっておらず、歯車選択していないとき
        if ((ApplicationController.shikakeHagurumaSlot[SLOT4] == HAGURUMA_NASHI) &&
            (m_PickUpHaguruma == HAGURUMA_NASHI))
        {
            // アイテムを歯車に持ち替えて本の正解をはめ込んでいるとき
            if (ApplicationController.itemInfo[Const.Item.HAGURUMA_PARTS] == Const.ItemInfo.SELECT_ITEM)
            {
                // 画面タッチロック
                ApplicationController.onMoveLock = true;

                // 閉じるボタン非表示
                m_CloseButtonObj.SetActive(false);

                // 時の本初回オープン
                if (ApplicationController.eventInfo[Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.OFF)
                {
                    // Reached only when slot 4 is empty, no gear is lifted and the parts item is
                    // selected. The first solve calls SaveEventInfoProc for the status and flags
                    // OpenBook to show the extra image.
                    ApplicationController.SaveEventInfoProc(Const.EventInfo.JIKEN_HARI_STATUS);
                    m_OnOpenFirst = true;
                }

                // 南京錠を解除
                transform.Find("LockImageObj").SendMessage("UnlockKey");

                // カーソルアイテムの画像を非表示
                GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.HAGURUMA_PARTS);

                // 歯車４
                m_HagurumaObj[HAGURUMA4] = Instantiate(Resources.Load("Original/ShikakeBookOfTimeHaguruma4")) as GameObject;
                // Gear 4 is created only here and placed straight into slot 4. When slot 4 is
                // empty but a gear is lifted, the else branch instead lets ButtonProc place that
                // gear there, since any index 0–3 is ≤ slot index 3.
                SetSlotHaguruma(SLOT4, HAGURUMA4);

                // The close button stays hidden and the screen locked until OpenBook finishes.
                StartCoroutine(UnlockProc());
            }
        }
        else
        {
            // ボタン4押下
            ButtonProc(SLOT4);
        }
    }

    // 錠解除
    private IEnumerator UnlockProc()
    {
        // Gives the padlock's UnlockKey a second before the book and gears disappear.
        yield return new WaitForSeconds(1f);

        // 本を削除
        Destroy(m_BookObj);

        // 歯車を削除
        Destroy(m_HagurumaObj[HAGURUMA1]);
        // Removes all four puzzle gears, since the animated book replaces the whole scene.
        Destroy(m_HagurumaObj[HAGURUMA2]);
        Destroy(m_HagurumaObj[HAGURUMA3]);
        Destroy(m_HagurumaObj[HAGURUMA4]);

        // 本オープン
        StartCoroutine(OpenBook());
    }

    // 時の本オープン
    private IEnumerator OpenBook()
    {
        // The animated book is kept in animeBookObj so OnDestroy can remove it.
        animeBookObj = Instantiate(Resources.Load("Original/AnimeBookOfTime")) as GameObject;
        animeBookObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        if (ApplicationController.onAspect919)
        {
            animeBookObj.transform.localPosition = new Vector3(-0.006f, -7.836f, 1.949f);
            animeBookObj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            animeBookObj.transform.localPosition = new Vector3(0.001f, -7.798f, 1.949f);
            animeBookObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        // 開く演出開始
        if (ApplicationController.onAspect919) {
            // After a 1.5 s delay, moves and shrinks the book together over 0.5 s; Join runs the
            // scale alongside the move. The tween ends at 2 s, inside the 3 s wait below.
            var seq = DOTween.Sequence();
            // 位置調整
            seq.Append(animeBookObj.transform.DOLocalMove(new Vector3(0.184f, -7.8f, 2f), 0.5f).SetDelay(1.5f));
            // 大きさ
            seq.Join(animeBookObj.transform.DOScale(new Vector3(0.63f, 0.63f, 0.63f), 0.5f));
        }
        else
        {
            var seq = DOTween.Sequence();
            // 位置調整
            seq.Append(animeBookObj.transform.DOLocalMove(new Vector3(0.225f, -7.8f, 2f), 0.5f).SetDelay(1.5f));
            // 大きさ
            seq.Join(animeBookObj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f));
        }
        // Starts the opening animation at once, while the move and shrink tween is still waiting
        // out its delay.
        var animeComponent = animeBookObj.GetComponent<Animator>();
        animeComponent.SetTrigger("OpenBook");

        // 歯車が回るSE
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayTokeiHonHagurumaSound");

        // Keeps the close button hidden and input locked until the opening finishes.
        yield return new WaitForSeconds(3f);   // 本が開くのを待つ

        // 閉じるボタン表示
        m_CloseButtonObj.SetActive(true);

        // 画面タッチロック解除
        ApplicationController.onMoveLock = false;

        // Only a solve in this session sets the flag, so reopening an already solved board skips
        // this image.
        if (m_OnOpenFirst)
        {
            Transform PanelWallObj = GameObject.FindWithTag("PanelWall").transform;
            // Parented under the PanelWall object, so it outlives this board and is not removed by
            // OnDestroy.
            GameObject AnimeTimeImageObj = (GameObject)Instantiate(Resources.Load("Original/AnimeTimeImage"), PanelWallObj);
            AnimeTimeImageObj.transform.localPosition = new Vector3(144.5f, 8.3f, 0f);
            AnimeTimeImageObj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    // 閉じるボタン処理
    public void OnCloseButton()
    {
        // ボタン押下中のとき
        if (m_OnButton == true)
        {
            // Ignores repeat taps while the close animation runs. m_OnButton is never reset here,
            // because the board is destroyed after the close.
            return;
        }

        // 閉じるボタン押下音
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        // ボタン押下中にする
        m_OnButton = true;

        // A 0.2 s punch on the close image; the board closes only after it completes.
        m_CloseImageObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0f).OnComplete(() =>
        {
            CloseProc();
        });
    }

    /// <summary>
    /// Restores the menu and item hint hidden in Awake, then destroys the board, which triggers
    /// OnDestroy.
    /// </summary>
    void CloseProc()
    {
        // アイテム背後のアラーム非表示
        GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", false);

        // メインボタン表示
        GameObject.FindWithTag("UIController").SendMessage("DispMenuButtonForZoomBoard");

        // 表示物を閉じる
        Destroy(this.gameObject);
    }

    // 終了処理
    void OnDestroy()
    {
        // 画面タッチロック解除
        ApplicationController.onMoveLock = false;

        // 時の本削除
        if (m_BookObj != null)
        {
            // Removes the static book if UnlockProc has not already destroyed it.
            Destroy(m_BookObj);
        }

        // Hagurumaの枠線オブジェクトを削除
        DeleteHagurumaOutline();

        // Each gear is checked, since gears 1–3 are never created when the board opens already
        // solved.
        if (m_HagurumaObj[HAGURUMA1] != null)
        {
            Destroy(m_HagurumaObj[HAGURUMA1]);
        }
        if (m_HagurumaObj[HAGURUMA2] != null)
        {
            Destroy(m_HagurumaObj[HAGURUMA2]);
        }
        if (m_HagurumaObj[HAGURUMA3] != null)
        {
            Destroy(m_HagurumaObj[HAGURUMA3]);
        }
        // Gear 4 is destroyed only when the parts item reads DELETE_ITEM.
        if (ApplicationController.itemInfo[Const.Item.HAGURUMA_PARTS] == Const.ItemInfo.DELETE_ITEM)
        {
            if (m_HagurumaObj[HAGURUMA4] != null)
            {
                Destroy(m_HagurumaObj[HAGURUMA4]);
            }
        }

        // 時の本削除
        if (animeBookObj != null)
        {
            // Exists only after OpenBook has run.
            Destroy(animeBookObj);
        }
    }
}
