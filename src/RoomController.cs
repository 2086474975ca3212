/*
 * Owns the building's floors: Awake caches the six floor children, only one is shown at a time,
 * and each floor is tied to its first UI screen. MoveFloor is the full move: it persists a changed
 * floor number, hides all floors, clears leftover effects, shows the target, sets the floor guide
 * text, resets that floor's static open flags, sends SetInitRoom and opens the floor's first
 * screen through PanelWall. MoveFloorFromHint does the showing and cleanup without persisting,
 * resetting flags or opening a screen. SetItem shows or hides item objects from
 * ApplicationController's item and event tables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomController : MonoBehaviour
{
    /// <summary>
    /// Static open-state flags grouped by floor and shared across objects; MoveFloor clears the
    /// group for the floor it enters.
    /// </summary>
    public static bool m_OnF5OpenKowaretaTansuHikidashi = false;
    public static bool m_OnF5OpenNezumiTobira = false;

    public static bool m_OnF4OpenHondanaHiraki = false;
    public static bool m_OnF4OpenErasoTansuHiraki = false;
    public static bool m_OnF4OpenErasoTansuHikidashi = false;

    public static bool m_OnF3OpenHashiruTansuHikidashi = false;
    public static bool m_OnF3OpenTansuHintHikidashi = false;
    public static bool m_OnF3OpenTableHikidashi = false;

    /// <summary>
    /// Reset to identity in InitProc, which runs on Awake and on each SetRoom.
    /// </summary>
    public static Quaternion m_F3TobiraShikakeDialRotateBK;

    [System.Serializable]
    public class SetItemInfo
    {
        public int eventNo;
        public GameObject setItemObj;
    }

    /// <summary>
    /// Indexed by item number: slot i is paired with ApplicationController.itemInfo[i], and empty
    /// slots are skipped.
    /// </summary>
    public GameObject[] m_GetItemObj = new GameObject[30];
    public SetItemInfo[] setItemInfo = new SetItemInfo[1];

    private GameObject[] m_FloorObj = new GameObject[6];

    private void Awake()
    {        
        InitProc();
        // The index order runs top to bottom, RF at 0 through 1F at 5; MoveFloor and
        // SetActiveFloor use the floor number directly as this index, so it must lie in 0 to 5.
        m_FloorObj[0] = this.gameObject.transform.Find("FloorRF").gameObject;
        m_FloorObj[1] = this.gameObject.transform.Find("Floor5F").gameObject;
        m_FloorObj[2] = this.gameObject.transform.Find("Floor4F").gameObject;
        m_FloorObj[3] = this.gameObject.transform.Find("Floor3F").gameObject;
        m_FloorObj[4] = this.gameObject.transform.Find("Floor2F").gameObject;
        m_FloorObj[5] = this.gameObject.transform.Find("Floor1F").gameObject;
    }

    private void InitProc()
    {
        m_F3TobiraShikakeDialRotateBK = Quaternion.identity;
    }

    private void SetRoom()
    {
        // The ApplicationController runs NoSaveGameDataInit before the dial backup is reset and
        // the items are re-applied.
        GameObject.FindWithTag("ApplicationController").SendMessage("NoSaveGameDataInit");

        InitProc();

        SetItem();
    }
    private void SetItem()
    {
        for (int i = 0; i < m_GetItemObj.Length; i++)
        {
            if (m_GetItemObj[i] == null)
            {
                continue;
            }

            // Visible only while itemInfo[i] equals NO_ITEM; any other value hides it.
            if (ApplicationController.itemInfo[i] == Const.ItemInfo.NO_ITEM)
            {
                m_GetItemObj[i].SetActive(true);
            }
            else
            {
                m_GetItemObj[i].SetActive(false);
            }
        }

        for (int i = 0; i < setItemInfo.Length; i++)
        {
            // Event number 0 marks an unused entry; any other entry shows its object only while
            // that event is ON.
            if (setItemInfo[i].eventNo == 0)
            {
                continue;
            }
            if (ApplicationController.eventInfo[setItemInfo[i].eventNo] == Const.EventInfo.ON)
            {
                setItemInfo[i].setItemObj.SetActive(true);
            }
            else
            {
                setItemInfo[i].setItemObj.SetActive(false);
            }
        }
    }

    private void UnDispGetItemObj(int _itemNo)
    {
        if (m_GetItemObj[_itemNo] == null)
        {
            return;
        }
        m_GetItemObj[_itemNo].SetActive(false);
    }

    /// <summary>
    /// Shows every entry whose event number matches, not just the first, and never hides any.
    /// </summary>
    private void DispSetItemObj(int _eventNo)
    {
        for (int i = 0; i < setItemInfo.Length; i++)
        {
            if (setItemInfo[i].eventNo == _eventNo)
            {
                setItemInfo[i].setItemObj.SetActive(true);
            }
        }
    }

    private void UnDispFloor()
    {
        for (int i = 0; i < m_FloorObj.Length; i++)
        {
            m_FloorObj[i].SetActive(false);
        }

        DeleteFloorEffect();
    }

    private void MoveFloor(int _floorNo)
    {
        // PlayerPrefs is written only when the floor number changes, but the floor is rebuilt
        // either way, so moving to the current floor still resets it.
        if (ApplicationController.floor != _floorNo)
        {
            ApplicationController.floor = _floorNo;
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.Floor, ApplicationController.floor);
            PlayerPrefs.Save();
        }
        UnDispFloor();
        m_FloorObj[_floorNo].SetActive(true);
        if (_floorNo == Const.Floor.FLOOR_OKUJO)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "RF");
            this.gameObject.transform.Find("FloorRF").gameObject.SendMessage("SetInitRoom");
            // The new-game flag is consumed here, so screen 150 opens once and later moves to RF
            // open screen 120.
            if (ApplicationController.onNewGame == true)
            {
                ApplicationController.onNewGame = false;
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 150);
            }
            else
            {
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 120);
            }

        }
        else if (_floorNo == Const.Floor.FLOOR_5F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "5F");
            // These flags are cleared before SetInitRoom is sent, so the floor starts with them
            // false.
            m_OnF5OpenKowaretaTansuHikidashi = false;
            m_OnF5OpenNezumiTobira = false;
            this.gameObject.transform.Find("Floor5F").gameObject.SendMessage("SetInitRoom");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 200);
        }
        else if (_floorNo == Const.Floor.FLOOR_4F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "4F");
            m_OnF4OpenHondanaHiraki = false;
            m_OnF4OpenErasoTansuHiraki = false;
            m_OnF4OpenErasoTansuHikidashi = false;
            this.gameObject.transform.Find("Floor4F").gameObject.SendMessage("SetInitRoom");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 300);
        }
        else if (_floorNo == Const.Floor.FLOOR_3F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "3F");
            m_OnF3OpenHashiruTansuHikidashi = false;
            m_OnF3OpenTansuHintHikidashi = false;
            m_OnF3OpenTableHikidashi = false;
            this.gameObject.transform.Find("Floor3F").gameObject.SendMessage("SetInitRoom");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 400);
        }
        else if (_floorNo == Const.Floor.FLOOR_2F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "2F");
            this.gameObject.transform.Find("Floor2F").gameObject.SendMessage("SetInitRoom");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 500);
        }
        else if (_floorNo == Const.Floor.FLOOR_1F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "1F");
            this.gameObject.transform.Find("Floor1F").gameObject.SendMessage("SetInitRoom");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 600);
        }

    }

    /// <summary>
    /// Clears effects left by the previous floor: objects tagged EFFFloor, EFFFire, EFFKamaFire,
    /// EFFKamaEffect and EFFLaser are despawned back to the Effect pool, while FlyingKey and
    /// Ashiato objects are destroyed outright.
    /// </summary>
    private void DeleteFloorEffect()
    {
        //エフェクト削除

        // 炎床
        GameObject[] floorEffectObjects = GameObject.FindGameObjectsWithTag("EFFFloor");

        for (int i = 0; i < floorEffectObjects.Length; i++)
        {
            PathologicalGames.PoolManager.Pools["Effect"].Despawn(floorEffectObjects[i].transform);
        }

        // 炎の道
        GameObject[] fireEffectObjects = GameObject.FindGameObjectsWithTag("EFFFire");

        for (int i = 0; i < fireEffectObjects.Length; i++)
        {
            PathologicalGames.PoolManager.Pools["Effect"].Despawn(fireEffectObjects[i].transform);
        }

        // 浮遊鍵
        GameObject[] flyingKeyObjects = GameObject.FindGameObjectsWithTag("FlyingKey");

        for (int i = 0; i < flyingKeyObjects.Length; i++)
        {
            // These objects are destroyed rather than despawned, so they do not return to any
            // pool.
            Destroy(flyingKeyObjects[i]);
        }

        // 炎の道 火花(接続部分の縦棒)
        GameObject[] kamaFireEffectObjects = GameObject.FindGameObjectsWithTag("EFFKamaFire");

        for (int i = 0; i < kamaFireEffectObjects.Length; i++)
        {
            PathologicalGames.PoolManager.Pools["Effect"].Despawn(kamaFireEffectObjects[i].transform);
        }

        // 炎の道 火花(エフェクト部分)
        GameObject[] kamaEffectObjects = GameObject.FindGameObjectsWithTag("EFFKamaEffect");

        for (int i = 0; i < kamaEffectObjects.Length; i++)
        {
            PathologicalGames.PoolManager.Pools["Effect"].Despawn(kamaEffectObjects[i].transform);
        }

        // 解除レーザー
        GameObject[] laserEffectObjects = GameObject.FindGameObjectsWithTag("EFFLaser");

        for (int i = 0; i < laserEffectObjects.Length; i++)
        {
            PathologicalGames.PoolManager.Pools["Effect"].Despawn(laserEffectObjects[i].transform);
        }

        // 足跡
        GameObject[] ashiatoObjects = GameObject.FindGameObjectsWithTag("Ashiato");

        for (int i = 0; i < ashiatoObjects.Length; i++)
        {
            Destroy(ashiatoObjects[i]);
        }
    }

    /// <summary>
    /// Unlike MoveFloor, this leaves ApplicationController.floor and PlayerPrefs unchanged, keeps
    /// the static open flags as they are and opens no screen.
    /// </summary>
    private void MoveFloorFromHint(int _floorNo)
    {
        for (int i = 0; i < m_FloorObj.Length; i++)
        {
            m_FloorObj[i].SetActive(false);
        }

        DeleteFloorEffect();

        SetActiveFloor(_floorNo);
    }

    /// <summary>
    /// The floor is up at once: the hint page that moved it stages its objects right after.
    /// </summary>
    void SetActiveFloor(int _floorNo)
    {
        // A number outside 0 to 5 fails at this array index before any message is sent.
        m_FloorObj[_floorNo].SetActive(true);
        if (_floorNo == Const.Floor.FLOOR_OKUJO)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "RF");
            this.gameObject.transform.Find("FloorRF").gameObject.SendMessage("SetInitRoom");

        }
        else if (_floorNo == Const.Floor.FLOOR_5F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "5F");
            this.gameObject.transform.Find("Floor5F").gameObject.SendMessage("SetInitRoom");
        }
        else if (_floorNo == Const.Floor.FLOOR_4F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "4F");
            this.gameObject.transform.Find("Floor4F").gameObject.SendMessage("SetInitRoom");
        }
        else if (_floorNo == Const.Floor.FLOOR_3F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "3F");
            this.gameObject.transform.Find("Floor3F").gameObject.SendMessage("SetInitRoom");
        }
        else if (_floorNo == Const.Floor.FLOOR_2F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "2F");
            this.gameObject.transform.Find("Floor2F").gameObject.SendMessage("SetInitRoom");
        }
        else if (_floorNo == Const.Floor.FLOOR_1F)
        {
            GameObject.FindWithTag("UIController").SendMessage("SetFloorGuideText", "1F");
            this.gameObject.transform.Find("Floor1F").gameObject.SendMessage("SetInitRoom");
        }
    }
}
