/*
 * Drives the fire magic button: selecting sets
 * ApplicationController.selectMagic[Const.Magic.FIRE], enlarges the icon to 1.2 and plays its
 * UIShiny glow, and deselecting undoes all three. Selecting first sends deselect messages to the
 * ShuriMagicButton and IdoMagicButton objects under MagicButton. A tutorial mode, entered through
 * TutorialProc, shows a pointer image and ends in Update once the TAIMATSU_FIRE_ON event flag is
 * on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Coffee.UIExtensions;

public class FireMagicButton : MonoBehaviour
{
    //画像オブジェクト
    public GameObject m_IconObj;

    //画像オブジェクト
    public GameObject m_FireMagicButtonIconImageObj;

    //ボタン UI.IMAGE
    public Image m_FireMagicButtonIconImage;

    //ボタン 画像
    public Sprite m_FireMagicIconSprite;
    //ボタン 画像
    public Sprite m_FireMagicIconGreySprite;

    //指差し
    public GameObject m_TapImageObj;

    //かくにんバツ
    public GameObject m_BatsuImageObj;

    bool m_OnTutorial; //チュートリアル

    private void OnEnable()
    {
        // Restores the unselected look on each enable without touching selectMagic, so a
        // still-selected fire magic shows at normal size and without glow.
        m_OnTutorial = false;
        m_TapImageObj.SetActive(false);
        m_IconObj.transform.localScale = new Vector3(1f, 1f, 1f);

        //光エフェクトを初期化
        SetInitUIShiny();

        //クモ図鑑を読む前ならグレーの画像を表示
        if (ApplicationController.eventInfo[Const.EventInfo.UNLOCK_CHANGE_MAGIC] == Const.EventInfo.OFF)
        {
            // Both the grey icon and the cross follow UNLOCK_CHANGE_MAGIC: while it is off, the
            // icon is grey and the cross is shown.
            m_FireMagicButtonIconImage.sprite = m_FireMagicIconGreySprite;
        }
        else
        {
            //読んだ後なら通常の画像を表示
            m_FireMagicButtonIconImage.sprite = m_FireMagicIconSprite;
        }

        //使える条件がそろってない場合はバツを表示
        m_BatsuImageObj.SetActive(ApplicationController.eventInfo[Const.EventInfo.UNLOCK_CHANGE_MAGIC] == Const.EventInfo.OFF);
    }

    //光をオフ
    void SetInitUIShiny()
    {
        // Turns the glow off and returns its location to 0.
        UIShiny uiShiny = m_FireMagicButtonIconImageObj.GetComponent<UIShiny>();
        uiShiny.play = false;
        uiShiny.location = 0f;
    }

    private void Update()
    {
        //終了
        if (m_OnTutorial && ApplicationController.eventInfo[Const.EventInfo.TAIMATSU_FIRE_ON] == Const.EventInfo.ON)
        {
            //オフ
            m_OnTutorial = false;
            // The flag is cleared first, so the MagicButton object is notified once per tutorial.
            m_TapImageObj.SetActive(false);

            //チュートリアル終了を通知
            GameObject.FindWithTag("MagicButton").SendMessage("EndTutorialFire");
        }
    }

    //火の魔法イベント
    public void OnFireMagicButton()
    {
        //移動中はダメ。
        if (MagicButtonObj.m_OnMove)
        {
            // Three checks run before any sound: a moving magic panel, the wandHikaru event still
            // off or the fire magic still locked each make the tap do nothing.
            return;
        }

        //注意のポップ出るまで動かないよ
        if (ApplicationController.eventInfo[Const.EVENT_INFO.wandHikaru] == Const.EventInfo.OFF)
        {
            return;
        }

        //クモさん見つけなさいって言われてるので
        if (ApplicationController.eventInfo[Const.EventInfo.UNLOCK_CHANGE_MAGIC] == Const.EventInfo.OFF)
        {
            return;
        }

        //SE
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        //すでに火の魔法が選択されていたら
        if (ApplicationController.selectMagic[Const.Magic.FIRE])
        {
            //魔法を解除
            KaijoProc();

            //チュートリアル中だったら
            if (m_OnTutorial)
            {
                //続き
                TutorialProc();
            }
        }
        else
        {
            //他の魔法を解除して
            GameObject.FindWithTag("MagicButton").transform.Find("ShuriMagicButton").SendMessage("KaijoFromOtherMagic");
            // The names are sent as they stand: KaijoFromOtherMagic to ShuriMagicButton and
            // KiajoMagic to IdoMagicButton.
            GameObject.FindWithTag("MagicButton").transform.Find("IdoMagicButton").SendMessage("KiajoMagic");

            //魔法を選択する
            ApplicationController.selectMagic[Const.Magic.FIRE] = true;

            //画像ひとまわり拡大
            m_IconObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            //光をオン
            UIShiny uiShiny = m_FireMagicButtonIconImageObj.GetComponent<UIShiny>();
            uiShiny.play = true;

            //チュートリアル中だったら
            if (m_OnTutorial)
            {
                m_FireMagicButtonIconImageObj.transform.localScale = new Vector3(1f, 1f, 1f);
                // In the tutorial, the pointer moves to (-360, 146); deselecting again calls
                // TutorialProc, which puts it back at (-84, 0).
                m_TapImageObj.transform.localPosition = new Vector3(-360f, 146f, 0f);
            }
        }
    }

    //解除
    void KaijoProc()
    {
        //魔法を解除
        ApplicationController.selectMagic[Const.Magic.FIRE] = false;

        //画像を元の大きさに
        m_IconObj.transform.localScale = new Vector3(1f, 1f, 1f);

        //とりあえず光初期化
        SetInitUIShiny();
    }

    //他の魔法ボタンから消された場合
    void KaijoFromOtherMagic()
    {
        //チュートリアルオフ
        m_OnTutorial = false;
        // Unlike ShunoMagicIcon, this also ends the tutorial by clearing m_OnTutorial.
        m_TapImageObj.SetActive(false);

        //解除
        KaijoProc();
    }

    //チュートリアル処理
    void TutorialProc()
    {
        m_OnTutorial = true;
        m_TapImageObj.SetActive(true);
        m_TapImageObj.transform.localPosition = new Vector3(-84f, 0, 0f);
    }

    //他のまほうに変更しますの意
    void ShunoMagicIcon()
    {
        //はずして
        KaijoProc();

        //指差しはけす
        m_TapImageObj.SetActive(false);
    }
}
