/*
 * Runs a zoomed dial-lock puzzle on a repair book. The left and right buttons feed a five-entry
 * history of presses, and OnOKButton opens the book when that history matches a fixed sequence,
 * provided CLASSIC_HARI_STATUS is not OFF. A solve calls SaveEventInfoProc for SHINO_HARI_STATUS
 * on the first success and saves taruHidariStatus and taruMigiStatus to PlayerPrefs. It then swaps
 * the static book for an animated one and plays its opening. The dial and the close button share
 * m_OnButton, so a press animation and a close cannot overlap, and an already solved board opens
 * the book directly from Awake.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ShikakeBookofRepairBoard : MonoBehaviour
{
    private GameObject m_CloseButtonObj;         // 閉じるボタンオブジェクト
    private GameObject m_CloseImageObj;          // 閉じるボタンの閉じるイメージオブジェクト
    private GameObject m_GrpButtonObj;           // ダイアルボタングループオブジェクト
    private GameObject[] m_ButtonObj = new GameObject[2];     // ダイアルボタンのオブジェクト
    private Material[] m_ButtonMaterial = new Material[2];    // ダイアルボタンのマテリアル
    /// <summary>
    /// Holds the last five presses, oldest first: 0 means no press, 1 means left and 2 means right.
    /// </summary>
    private int[] m_AngoTBL = new int[5];        // ボタン押下状態のテーブル
    private const int BUTTON_L = 0;
    private const int BUTTON_R = 1;
    /// <summary>
    /// Equal to the button index plus one, matching what SetAngo stores.
    /// </summary>
    private const int ANGO_BUTTON_L = 1;
    private const int ANGO_BUTTON_R = 2;
    private GameObject m_BookObj;                // 修理の本オブジェクト（予備用）
    private GameObject animeBookObj;             // 修理の本オブジェクト
    private bool m_OnButton;                     // ボタンが押下されているとき true
    private bool m_OnOpenFirst;                  // 初回オープン中のとき true

    // 開始
    void Awake()
    {
        m_CloseButtonObj = transform.Find("CloseButton").gameObject;
        m_CloseImageObj = transform.Find("CloseButton/CloseImage").gameObject;
        m_GrpButtonObj = transform.Find("GrpButtonObj").gameObject;

        // メニューボタン非表示
        GameObject.FindWithTag("UIController").SendMessage("UnDispMenuButtonForZoomBoard");

        // アイテム背後にアラーム表示
        GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);

        // The lock is built only while the event is OFF; otherwise the dial is hidden and the book
        // opens at once.
        if (ApplicationController.eventInfo[Const.EventInfo.SHINO_HARI_STATUS] == Const.EventInfo.OFF)
        {
            m_BookObj = Instantiate(Resources.Load("Original/ShikakeBookOfRepair")) as GameObject;
            m_BookObj.transform.localPosition = new Vector3(0f, -7.8f, 2f);
            m_BookObj.transform.localRotation = Quaternion.Euler(new Vector3(-15f, 180f, 0f));
            m_BookObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            // ダイアルボタンとマテリアル設定
            m_ButtonObj[BUTTON_L] = m_BookObj.transform.Find("ShikakeBookOfRepairButtonL").gameObject;
            m_ButtonObj[BUTTON_R] = m_BookObj.transform.Find("ShikakeBookOfRepairButtonR").gameObject;
            // Renderer.material gives each button its own material instance, so recoloring one
            // button does not affect the other.
            m_ButtonMaterial[BUTTON_L] = m_ButtonObj[BUTTON_L].GetComponent<Renderer>().material;
            m_ButtonMaterial[BUTTON_R] = m_ButtonObj[BUTTON_R].GetComponent<Renderer>().material;
            // Both buttons start in the raised colour that ButtonProc also restores after a press.
            m_ButtonMaterial[BUTTON_L].SetColor("_Color", new Color32(237, 104, 65, 255));     // SHINO_COLOR_OFF
            m_ButtonMaterial[BUTTON_R].SetColor("_Color", new Color32(237, 104, 65, 255));     // SHINO_COLOR_OFF

            // 南京錠ロック
            transform.Find("LockImageObj").SendMessage("LockKey");

            // ボタン状態判定
            m_OnButton = false;

            // テーブルクリア
            ClearAngo();
        }
        else
        {
            // 画面タッチロック
            ApplicationController.onMoveLock = true;

            // ダイアルボタン非表示
            m_GrpButtonObj.SetActive(false);

            // 南京錠非表示
            transform.Find("LockImageObj").gameObject.SetActive(false);
            StartCoroutine(OpenBook());
        }
    }

    // 暗号テーブルクリア
    void ClearAngo()
    {
        // Resets every entry to 0, so a wrong attempt needs five fresh presses before it can
        // match.
        for ( int i = 0; i < m_AngoTBL.Length ; i++)
        {
            m_AngoTBL[i] = 0;
        }
    }

    // OK押下
    public void OnOKButton()
    {
        // The lock cannot open until that other event is no longer OFF; pressing OK early fails
        // and clears the history.
        if (ApplicationController.eventInfo[Const.EventInfo.CLASSIC_HARI_STATUS] == Const.EventInfo.OFF)
        {
            // 南京錠ダメ
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayLockKeySound");
            ClearAngo();
            return;
        }

        // The five most recent presses, oldest first, must read right, left, right, left, left.
        // Earlier presses have already been shifted out by SetAngo.
        if ((m_AngoTBL[0] == ANGO_BUTTON_R) &&
            (m_AngoTBL[1] == ANGO_BUTTON_L) &&
            (m_AngoTBL[2] == ANGO_BUTTON_R) &&
            (m_AngoTBL[3] == ANGO_BUTTON_L) &&
            (m_AngoTBL[4] == ANGO_BUTTON_L))
        {
            // 画面タッチロック
            ApplicationController.onMoveLock = true;

            // 閉じるボタン非表示
            m_CloseButtonObj.SetActive(false);

            // 南京錠解除
            transform.Find("LockImageObj").SendMessage("UnlockKey");

            // ダイアルボタン非表示
            m_GrpButtonObj.SetActive(false);

            // 修理の本初回オープン
            if (ApplicationController.eventInfo[Const.EventInfo.SHINO_HARI_STATUS] == Const.EventInfo.OFF) 
            {
                // First solve only; m_OnOpenFirst makes OpenBook show the extra image.
                ApplicationController.SaveEventInfoProc(Const.EventInfo.SHINO_HARI_STATUS);
                m_OnOpenFirst = true;
            }

            // 達成情報保存
            ApplicationController.taruHidariStatus = Const.TaruStatus.KOWARETA_MAKI_ARI;
            // Both statuses are set in memory and written to PlayerPrefs; PlayerPrefs.Save
            // persists them at once.
            ApplicationController.taruMigiStatus = Const.TaruStatus.KOWARETA_MAKI_ARI;
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruHidariStatus, ApplicationController.taruHidariStatus);
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.TaruMigiStatus, ApplicationController.taruMigiStatus);
            PlayerPrefs.Save();

            // The close button stays hidden and input locked until OpenBook finishes.
            StartCoroutine(UnlockProc());
        }
        else
        {
            // 南京錠ダメ
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayLockKeySound");
            ClearAngo();
        }
    }

    // 錠解除
    private IEnumerator UnlockProc()
    {
        // Waits for the unlock before the static book and its dial buttons, which are its
        // children, are destroyed.
        yield return new WaitForSeconds(1f);

        // 修理の本削除
        Destroy(m_BookObj);

        // 修理の本オープン
        StartCoroutine(OpenBook());
    }

    // 修理の本オープン
    private IEnumerator OpenBook()
    {
        // The animated book starts at the same position, tilt and scale as the static book, so the
        // swap does not jump.
        animeBookObj = Instantiate(Resources.Load("Original/AnimeBookOfRepair")) as GameObject;
        animeBookObj.transform.localPosition = new Vector3(0f, -7.8f, 2f);
        animeBookObj.transform.localRotation = Quaternion.Euler(new Vector3(-15f, 180f, 0f));
        animeBookObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        // 開く演出開始
        if (ApplicationController.onAspect919) {
            // Moves, levels the tilt to 0 and shrinks together over 0.5 s with no delay.
            var seq = DOTween.Sequence();
            // 位置調整
            seq.Append(animeBookObj.transform.DOLocalMove(new Vector3(0.188f, -7.8f, 2f), 0.5f));
            // 回転
            seq.Join(animeBookObj.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f));
            // 大きさ
            seq.Join(animeBookObj.transform.DOScale(new Vector3(0.65f, 0.65f, 0.65f), 0.5f));
        }
        else
        {
            var seq = DOTween.Sequence();
            // 位置調整
            seq.Append(animeBookObj.transform.DOLocalMove(new Vector3(0.225f, -7.8f, 2f), 0.5f));
            // 回転
            seq.Join(animeBookObj.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f));
            // 大きさ
            seq.Join(animeBookObj.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f));
        }
        var animeComponent = animeBookObj.GetComponent<Animator>();
        animeComponent.SetTrigger("OpenBook");
        // Keeps the close button hidden until the opening finishes.
        yield return new WaitForSeconds(1f);   // 本が開くのを待つ

        // 閉じるボタン表示
        m_CloseButtonObj.SetActive(true);

        // 画面タッチロック解除
        ApplicationController.onMoveLock = false;

        // Parented under PanelWall, so this image is not removed by OnDestroy.
        if (m_OnOpenFirst)
        {
            // 初回オープン時は機械式静止画表示
            Transform PanelWallObj = GameObject.FindWithTag("PanelWall").transform;
            GameObject AnimeShuriImageObj = (GameObject)Instantiate(Resources.Load("Original/AnimeShuriImage"), PanelWallObj);
            AnimeShuriImageObj.transform.localPosition = new Vector3(237.1f, 113.9f, 0f);
            AnimeShuriImageObj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// The left dial button, index 0, stored as 1 in the history.
    /// </summary>
    public void OnButtonL()
    {
        ButtonProc(BUTTON_L);
    }

    // ダイアルボタン処理
    void ButtonProc(int _buttonNo)
    {
        // ボタン押下中のとき
        if (m_OnButton == true)
        {
            // Ignores taps while a press or a close is running.
            return;
        }

        // ボタン押下中にする
        m_OnButton = true;

        // ボタン押下音
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayButtonTapSound");

        // 現在のボタン座標保存
        Vector3 pos_old = m_ButtonObj[_buttonNo].transform.localPosition;

        // Sinks the button 0.03 along local z, then returns it to the saved position.
        Vector3 pos_down = m_ButtonObj[_buttonNo].transform.localPosition;
        pos_down.z -= 0.03f;

        // ボタンを沈めた状態を表示
        m_ButtonMaterial[_buttonNo].SetColor("_Color", new Color32(195, 66, 29, 255));     // SHINO_COLOR_ON
        // 移動させる
        var seq = DOTween.Sequence();
        // Each leg takes 0.05 s, so a press lasts 0.1 s.
        seq.Append(m_ButtonObj[_buttonNo].transform.DOLocalMove(pos_down, 0.05f));
        // The press is recorded, and m_OnButton cleared, only when the return leg completes.
        seq.Append(m_ButtonObj[_buttonNo].transform.DOLocalMove(pos_old, 0.05f).OnComplete(() =>
        {
            // ボタンを戻した状態を表示
            m_ButtonMaterial[_buttonNo].SetColor("_Color", new Color32(237, 104, 65, 255));    // SHINO_COLOR_OFF

            // 暗号テーブル更新
            SetAngo(_buttonNo);

            // ボタン押下中を解除
            m_OnButton = false;
        }));
    }

    // 暗号テーブル更新
    void SetAngo(int _buttonNo)
    {
        // Shifts the history one step toward the start, dropping the oldest press. Example:
        // [0,0,0,0,2] followed by a left press becomes [0,0,0,2,1].
        for (int i = 0; i < m_AngoTBL.Length - 1; i++)
        {
            m_AngoTBL[i] = m_AngoTBL[i + 1];
        }
        // Stores 1 for left and 2 for right.
        m_AngoTBL[m_AngoTBL.Length - 1] = (_buttonNo + 1);
    }

    /// <summary>
    /// The right dial button, index 1, stored as 2 in the history.
    /// </summary>
    public void OnButtonR()
    {
        ButtonProc(BUTTON_R);
    }

    // 閉じるボタン処理
    public void OnCloseButton()
    {
        // ボタン押下中のとき
        if (m_OnButton == true)
        {
            // Also blocks closing during a dial press. Once a close starts, the flag stays set, so
            // dial presses are ignored too.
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

        // 修理の本削除
        if (m_BookObj != null)
        {
            // Removes the static book when the board closes before a solve.
            Destroy(m_BookObj);
        }

        // 修理の本削除
        if (animeBookObj != null)
        {
            Destroy(animeBookObj);
        }
    }
}
