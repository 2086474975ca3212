/*
 * Keeps a six-slot item bar and a zoom view of 3D item models in step with shared inventory state.
 * Slot contents live in ApplicationController.itemTBL, where 99 marks an empty slot. Per-item
 * states such as GET_ITEM, SELECT_ITEM and ZOOM_ITEM live in ApplicationController.itemInfo.
 * Changes are saved through SaveItemInfoProc and per-slot PlayerPrefs keys. Picking up, deleting
 * and changing items all end in the slot redraw helpers, while the six button handlers drive a
 * select-then-zoom tap sequence. TSUKI_PARTS and TANKEN pieces share one status slot whose models
 * depend on a persisted count, and Awake caches the slot visuals that InitItemProc later lays out.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    /// <summary>
    /// Camera object for the bar; InitItemProc switches it on through SetActiveItemCamera.
    /// </summary>
    public GameObject m_ItemCameraObj;
    /// <summary>
    /// Backdrop behind the zoom slot; Awake hides it, and ZoomItemProc or DispZoomItemBGForHint
    /// shows it.
    /// </summary>
    public GameObject m_ZoomItemBGObj;
    public GameObject m_GrpItemSlotObj;
    public GameObject m_ZoomItemSlot;

    /// <summary>
    /// Item prefabs indexed by item number; slots and the zoom view instantiate m_ItemObj[n], so
    /// every number stored in itemTBL or passed in must be a valid index here.
    /// </summary>
    public GameObject[] m_ItemObj = new GameObject[20];
    /// <summary>
    /// Parent transforms for each slot's models; index i pairs with itemTBL[i], m_ItemBG[i],
    /// m_FrameImageObj[i] and the i-th entry of each X table.
    /// </summary>
    public GameObject[] m_ItemSlot = new GameObject[6];

    private GameObject[] m_ItemBG = new GameObject[6];
    private GameObject[] m_FrameImageObj = new GameObject[6];
    /// <summary>
    /// Renderers of the slot frames, tinted through their material _Color to show which slot is
    /// selected.
    /// </summary>
    private Renderer[] m_FrameImage = new Renderer[6];

    AudioSource m_AudioSource;

    /// <summary>
    /// Orange tint for the selected slot frame; noSelectColor below is opaque white and restores
    /// the default look.
    /// </summary>
    readonly private Color32 selectColor = new Color32(255, 79, 0, 255);
    readonly private Color32 noSelectColor = new Color32(255, 255, 255, 255);

    /// <summary>
    /// Wand picture in the bar, repositioned only in the onAspect919 branch of InitItemProc.
    /// </summary>
    private GameObject m_WandImageObj;

    /// <summary>
    /// Slot X positions from left to right for the default layout; the onAspect919 table below
    /// spreads the slots less widely and is paired with a scale of 0.88.
    /// </summary>
    readonly private float[] m_Aspect916posX = { -0.458f, -0.275f, -0.090f, 0.092f, 0.275f, 0.458f };
    readonly private float[] m_Aspect919posX = { -0.375f, -0.226f, -0.076f, 0.0765f, 0.226f, 0.375f };

    private void Awake()
    {
        // Keeps the bar and its cached children alive across scene loads.
        DontDestroyOnLoad(gameObject);

        // The bar starts visible and the zoom backdrop stays hidden until an item is zoomed.
        m_GrpItemSlotObj.SetActive(true);
        m_ZoomItemBGObj.SetActive(false);

        // Pickup sound played by GetItem, so this object needs an AudioSource.
        m_AudioSource = gameObject.GetComponent<AudioSource>();

        // Each path must exist under this object; Transform.Find returns null for a missing child,
        // and the .gameObject access then throws.
        m_ItemBG[0] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemBG/itemBG1").gameObject;
        m_ItemBG[1] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemBG/itemBG2").gameObject;
        m_ItemBG[2] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemBG/itemBG3").gameObject;
        m_ItemBG[3] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemBG/itemBG4").gameObject;
        m_ItemBG[4] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemBG/itemBG5").gameObject;
        m_ItemBG[5] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemBG/itemBG6").gameObject;

        m_FrameImageObj[0] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage1").gameObject;
        m_FrameImageObj[1] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage2").gameObject;
        m_FrameImageObj[2] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage3").gameObject;
        m_FrameImageObj[3] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage4").gameObject;
        m_FrameImageObj[4] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage5").gameObject;
        m_FrameImageObj[5] = gameObject.transform.Find("ItemCamera/GrpItemSlot/GrpItemFrame/item_frameImage6").gameObject;

        // Reading Renderer.material later gives each frame its own material instance, so tinting
        // one frame leaves the other five unchanged.
        for (int i = 0; i < m_FrameImage.Length; i++)
        {
            m_FrameImage[i] = m_FrameImageObj[i].GetComponent<MeshRenderer>();
        }

        m_WandImageObj = gameObject.transform.Find("ItemCamera/GrpItemSlot/item_wandImage").gameObject;
    }

    private void SetActiveItemCamera(bool _active)
    {
        m_ItemCameraObj.SetActive(_active);
    }

    /// <summary>
    /// Rebuilds all slot models from itemTBL, then applies the layout for the current aspect flag;
    /// it relies on the arrays cached in Awake.
    /// </summary>
    private void InitItemProc()
    {
        SetActiveItemCamera(true);
        m_GrpItemSlotObj.SetActive(true);

        // Iterates over itemTBL but indexes m_ItemSlot, so the table must not be longer than the
        // slot parents.
        for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
        {
            // Destroy is deferred to the end of the frame, so the old models linger alongside the
            // new ones until then.
            foreach (Transform n in m_ItemSlot[i].transform)
            {
                Destroy(n.gameObject);
            }

            if (ApplicationController.itemTBL[i] != 99)
            {
                // Status items are drawn as composites from their counts rather than from a single
                // prefab and position row.
                if (ApplicationController.itemTBL[i] == Const.Item.TSUKI_PARTS_STATUS)
                {
                    SetItemTsukiParts(m_ItemSlot[i].transform);
                }
                else if (ApplicationController.itemTBL[i] == Const.Item.TANKEN_STATUS)
                {
                    SetItemTanken(m_ItemSlot[i].transform);
                }
                else
                {
                    GameObject newItem = Instantiate(m_ItemObj[ApplicationController.itemTBL[i]], m_ItemSlot[i].transform);
                    SetItemTransform(newItem.transform, ApplicationController.itemTBL[i]);
                }
            }
        }

        // Both layouts put slot models at z 1.0 and the background and frame at z 1.2. The
        // onAspect919 layout uses y -0.617, scale 0.88 and zoom scale 6; the other uses y -0.665,
        // scale 1 and zoom scale 8.
        if (ApplicationController.onAspect919)
        {
            for (int i = 0; i < m_ItemSlot.Length; i++)
            {
                m_ItemSlot[i].transform.localPosition = new Vector3(m_Aspect919posX[i], -0.617f, 1.0f);
                m_ItemSlot[i].transform.localScale = new Vector3( 0.88f, 0.88f, 0.88f);

                m_ItemBG[i].transform.localPosition = new Vector3(m_Aspect919posX[i], -0.617f, 1.2f);
                m_ItemBG[i].transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);

                m_FrameImageObj[i].transform.localPosition = new Vector3(m_Aspect919posX[i], -0.617f, 1.2f);
                m_FrameImageObj[i].transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
            }

            m_ZoomItemSlot.transform.localScale = new Vector3(6f, 6f, 6f);

            // The wand image is moved only here; the default branch leaves it where it is.
            m_WandImageObj.transform.localPosition = new Vector3(0.381f, -0.615f, 1.17f);
            m_WandImageObj.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
        }
        else
        {
            for (int i = 0; i < m_ItemSlot.Length; i++)
            {
                m_ItemSlot[i].transform.localPosition = new Vector3(m_Aspect916posX[i], -0.665f, 1.0f);
                m_ItemSlot[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                m_ItemBG[i].transform.localPosition = new Vector3(m_Aspect916posX[i], -0.665f, 1.2f);
                m_ItemBG[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                m_FrameImageObj[i].transform.localPosition = new Vector3(m_Aspect916posX[i], -0.665f, 1.2f);
                m_FrameImageObj[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }

            m_ZoomItemSlot.transform.localScale = new Vector3(8f, 8f, 8f);
        }
    }

    /// <summary>
    /// Copies position, Euler rotation and scale from row _itemNo of sheet 0 of the Room10ItemPos
    /// resource into local space, so item numbers double as row indices.
    /// </summary>
    private void SetItemTransform(Transform _obj, int _itemNo)
    {
        // Loaded on every call; the asset must exist and be an Entity_ItemPos, or entity is null.
        Entity_ItemPos entity = Resources.Load("Data/Room10ItemPos") as Entity_ItemPos;

        _obj.transform.localPosition = new Vector3(entity.sheets[0].list[_itemNo].posx, entity.sheets[0].list[_itemNo].posy, entity.sheets[0].list[_itemNo].posz);

        _obj.transform.localRotation = Quaternion.Euler(new Vector3(entity.sheets[0].list[_itemNo].rotatex, entity.sheets[0].list[_itemNo].rotatey, entity.sheets[0].list[_itemNo].rotatez));

        _obj.transform.localScale = new Vector3(entity.sheets[0].list[_itemNo].scalex, entity.sheets[0].list[_itemNo].scaley, entity.sheets[0].list[_itemNo].scalez);
    }

    /// <summary>
    /// Pickup entry: plays the sound and asks the room to hide the picked object. It then either
    /// records the wand or places the item and shows the get-item board.
    /// </summary>
    private void GetItem(int _itemNo)
    {
        m_AudioSource.Play();

        GameObject.FindWithTag("RoomController").SendMessage("UnDispGetItemObj", _itemNo);

        // MAGIC_WAND never goes through GetItemProc, so it takes no slot in itemTBL; only its
        // itemInfo state is stored.
        if (_itemNo == Const.Item.MAGIC_WAND)
        {
            ApplicationController.itemInfo[Const.Item.MAGIC_WAND] = Const.ItemInfo.GET_ITEM;
            ApplicationController.SaveItemInfoProc();

            GameObject.FindWithTag("UIController").SendMessage("DispZoomMagicWandBoard");
            GameObject.FindWithTag("RoomController").transform.Find("FloorRF").SendMessage("UnDispWandEffect");
        }
        else
        {
            GetItemProc(_itemNo);

            // _itemNo is still the raw number here because GetItemProc changed only its own copy,
            // so a TANKEN2 pickup opens the board for TANKEN2, not TANKEN_STATUS.
            ZoomItemInfo info = new ZoomItemInfo(_itemNo, Const.ZoomItemType.GET_ITEM);
            GameObject.FindWithTag("UIController").SendMessage("DispZoomItemBoard", info);
        }
    }

    /// <summary>
    /// Marks an item as owned and finds its slot. Pieces collapse to a status number and raise a
    /// persisted count, MIZUSASHI_MIZUARI replaces MIZUSASHI in place, and anything else takes the
    /// first empty slot.
    /// </summary>
    private void GetItemProc(int _itemNo)
    {
        if (_itemNo == Const.Item.TSUKI_PARTS1 || _itemNo == Const.Item.TSUKI_PARTS2)
        {
            _itemNo = Const.Item.TSUKI_PARTS_STATUS;
            ApplicationController.tsukiPartsCount++;
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.TsukiPartsCount, ApplicationController.tsukiPartsCount);
            PlayerPrefs.Save();
        }

        if (_itemNo == Const.Item.TANKEN1 || _itemNo == Const.Item.TANKEN2 || _itemNo == Const.Item.TANKEN3)
        {
            _itemNo = Const.Item.TANKEN_STATUS;
            ApplicationController.tankenCount++;
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, ApplicationController.tankenCount);
            PlayerPrefs.Save();
        }

        ApplicationController.itemInfo[_itemNo] = Const.ItemInfo.GET_ITEM;
        ApplicationController.SaveItemInfoProc();

        int whereNo = 99;
        // Worked case: with tankenCount 0, picking TANKEN2 makes the count 1, which is not above
        // 1, so the item takes the first slot holding 99. Picking TANKEN1 next makes it 2, and the
        // loop finds the slot already holding TANKEN_STATUS.
        for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
        {
            // When this test holds but slot i holds something else, the else-if chain skips the
            // empty-slot branch, so a repeated piece never takes a second slot.
            if (_itemNo == Const.Item.TSUKI_PARTS_STATUS && ApplicationController.tsukiPartsCount > 1)
            {
                if (ApplicationController.itemTBL[i] == Const.Item.TSUKI_PARTS_STATUS)
                {
                    whereNo = i;
                    break;
                }
            }
            else if (_itemNo == Const.Item.TANKEN_STATUS && ApplicationController.tankenCount > 1)
            {
                if (ApplicationController.itemTBL[i] == Const.Item.TANKEN_STATUS)
                {
                    whereNo = i;
                    break;
                }
            }
            else if (_itemNo == Const.Item.MIZUSASHI_MIZUARI)
            {
                if (ApplicationController.itemTBL[i] == Const.Item.MIZUSASHI)
                {
                    ApplicationController.itemTBL[i] = Const.Item.MIZUSASHI_MIZUARI;
                    ApplicationController.itemInfo[Const.Item.MIZUSASHI] = Const.ItemInfo.DELETE_ITEM;
                    ApplicationController.SaveItemInfoProc();
                    whereNo = i;
                    break;
                }
            }
            else if (ApplicationController.itemTBL[i] == 99)
            {
                ApplicationController.itemTBL[i] = _itemNo;
                whereNo = i;
                break;
            }
        }

        // whereNo stays 99 when no slot was chosen; then only a log line is written, and the item
        // stays GET_ITEM in itemInfo with no slot.
        if (whereNo == 99)
        {
            Debug.Log("*** ERROR -> ITEM OVER ***");
        }
        else
        {
            SetItemField(whereNo);
        }
    }

    /// <summary>
    /// Redraws one slot from itemTBL. Composite status slots are rebuilt and return early without
    /// calling SaveItemField. With a count of 1, a status item falls through to the general path
    /// and uses its own prefab and position row.
    /// </summary>
    private void SetItemField(int _TBLNo)
    {
        if (ApplicationController.itemTBL[_TBLNo] == Const.Item.TSUKI_PARTS_STATUS && ApplicationController.tsukiPartsCount > 1)
        {
            foreach (Transform n in m_ItemSlot[_TBLNo].transform)
            {
                Destroy(n.gameObject);
            }
            SetItemTsukiParts(m_ItemSlot[_TBLNo].transform);
            return;
        }
        else if (ApplicationController.itemTBL[_TBLNo] == Const.Item.TANKEN_STATUS && ApplicationController.tankenCount > 1)
        {
            foreach (Transform n in m_ItemSlot[_TBLNo].transform)
            {
                Destroy(n.gameObject);
            }
            SetItemTanken(m_ItemSlot[_TBLNo].transform);
            return;
        }
        else if (ApplicationController.itemTBL[_TBLNo] == Const.Item.MIZUSASHI_MIZUARI)
        {
            foreach (Transform n in m_ItemSlot[_TBLNo].transform)
            {
                Destroy(n.gameObject);
            }
        }

        // For an empty slot this adds the only model, and the slot's number is then written to
        // PlayerPrefs.
        GameObject newItem = Instantiate(m_ItemObj[ApplicationController.itemTBL[_TBLNo]], m_ItemSlot[_TBLNo].transform);
        SetItemTransform(newItem.transform, ApplicationController.itemTBL[_TBLNo]);

        SaveItemField(_TBLNo);
    }

    /// <summary>
    /// Maps slot index 0-5 to its PlayerPrefs key; any index other than 0-4, negative ones
    /// included, writes the Item6 key.
    /// </summary>
    private void SaveItemField(int _TBLNo)
    {
        string key;
        switch (_TBLNo)
        {
            case 0: key = Const.PlayerPrefsKey.Item1; break;
            case 1: key = Const.PlayerPrefsKey.Item2; break;
            case 2: key = Const.PlayerPrefsKey.Item3; break;
            case 3: key = Const.PlayerPrefsKey.Item4; break;
            case 4: key = Const.PlayerPrefsKey.Item5; break;
            default: key = Const.PlayerPrefsKey.Item6; break;
        }

        // Stores the item number, or 99 for an emptied slot, and flushes PlayerPrefs to disk.
        PlayerPrefs.SetInt(key, ApplicationController.itemTBL[_TBLNo]);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Places an item the way GetItemProc does, without the sound, the room message or the get-item
    /// board.
    /// </summary>
    private void GetAgainItem(int _itemNo)
    {
        GetItemProc(_itemNo);
    }

    /// <summary>
    /// Only resets every frame tint; the slot and itemInfo state are left as they are.
    /// </summary>
    private void UseItem(int _itemNo)
    {
        ClearFrameImage();
    }

    /// <summary>
    /// Marks the item PUT_ITEM and frees the first slot holding that exact number.
    /// </summary>
    private void PutItem(int _itemNo)
    {
        ApplicationController.itemInfo[_itemNo] = Const.ItemInfo.PUT_ITEM;
        ApplicationController.SaveItemInfoProc();

        DeleteItemField(_itemNo);
    }

    /// <summary>
    /// Removes one item. Pieces lower their count and redraw the shared slot while any remain;
    /// otherwise the item is marked DELETE_ITEM and its slot freed.
    /// </summary>
    private void DeleteItem(int _itemNo)
    {
        if (_itemNo == Const.Item.TSUKI_PARTS1 || _itemNo == Const.Item.TSUKI_PARTS2 || _itemNo == Const.Item.TSUKI_PARTS_STATUS)
        {
            _itemNo = Const.Item.TSUKI_PARTS_STATUS;
            ApplicationController.tsukiPartsCount--;
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.TsukiPartsCount, ApplicationController.tsukiPartsCount);
            PlayerPrefs.Save();
        }

        // Worked case: tsukiPartsCount 2 drops to 1, so the status slot is rebuilt with only the
        // TSUKI_PARTS1 model. At 0 this test fails, the TANKEN test below fails too, and the final
        // else clears the TSUKI_PARTS_STATUS slot.
        if (_itemNo == Const.Item.TSUKI_PARTS_STATUS && ApplicationController.tsukiPartsCount > 0)
        {
            for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
            {
                if (ApplicationController.itemTBL[i] == _itemNo)
                {
                    foreach (Transform n in m_ItemSlot[i].transform)
                    {
                        Destroy(n.gameObject);
                    }
                    SetItemTsukiParts(m_ItemSlot[i].transform);
                    break;
                }
            }
        }
        else if (_itemNo == Const.Item.TANKEN1 || _itemNo == Const.Item.TANKEN2 || _itemNo == Const.Item.TANKEN3 || _itemNo == Const.Item.TANKEN_STATUS)
        {
            _itemNo = Const.Item.TANKEN_STATUS;
            ApplicationController.tankenCount--;
            PlayerPrefs.SetInt(Const.PlayerPrefsKey.TankenCount, ApplicationController.tankenCount);
            PlayerPrefs.Save();

            // _itemNo is always TANKEN_STATUS here, so only the count decides. tankenCount 3 drops
            // to 2 and the slot shows two models; 1 drops to 0 and the slot is freed.
            if (_itemNo == Const.Item.TANKEN_STATUS && ApplicationController.tankenCount > 0)
            {
                for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
                {
                    if (ApplicationController.itemTBL[i] == _itemNo)
                    {
                        foreach (Transform n in m_ItemSlot[i].transform)
                        {
                            Destroy(n.gameObject);
                        }
                        SetItemTanken(m_ItemSlot[i].transform);
                        break;
                    }
                }
            }
            else
            {
                ApplicationController.itemInfo[_itemNo] = Const.ItemInfo.DELETE_ITEM;
                ApplicationController.SaveItemInfoProc();
                DeleteItemField(_itemNo);
            }
        }
        else
        {
            ApplicationController.itemInfo[_itemNo] = Const.ItemInfo.DELETE_ITEM;
            ApplicationController.SaveItemInfoProc();
            DeleteItemField(_itemNo);
        }
    }

    /// <summary>
    /// Clears all frame tints, then empties only the first slot whose number matches and saves 99
    /// for it; with no match, only the tints change.
    /// </summary>
    private void DeleteItemField(int _itemNo)
    {
        ClearFrameImage();

        for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
        {
            if (ApplicationController.itemTBL[i] == _itemNo)
            {
                ApplicationController.itemTBL[i] = 99;
                SaveItemField(i);

                foreach(Transform n in m_ItemSlot[i].transform)
                {
                    Destroy(n.gameObject);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Retires beforeItemNo and grants afterItemNo in itemInfo even when no slot holds
    /// beforeItemNo. Only the first matching slot is rewritten and redrawn, which also saves it.
    /// </summary>
    private void ChangeItem(ChangeItemInfo _info)
    {
        ApplicationController.itemInfo[_info.beforeItemNo] = Const.ItemInfo.DELETE_ITEM;
        ApplicationController.itemInfo[_info.afterItemNo] = Const.ItemInfo.GET_ITEM;
        ApplicationController.SaveItemInfoProc();

        for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
        {
            if (ApplicationController.itemTBL[i] == _info.beforeItemNo)
            {
                ApplicationController.itemTBL[i] = _info.afterItemNo;

                ChangeItemSlotProc(_info.afterItemNo);
                break;
            }
        }

        ClearFrameImage();
    }

    public void OnItemButton1()
    {
        ItemButtonProc(0);        
    }

    /// <summary>
    /// Tap handler for slot _buttonNo. An empty slot or any of the three locks ends it silently;
    /// otherwise the first tap on an owned item selects it, and a tap on the selected item opens
    /// the zoom board.
    /// </summary>
    private void ItemButtonProc(int _buttonNo)
    {
        if (ApplicationController.itemTBL[_buttonNo] == 99)
        {
            return;
        }

        if (ApplicationController.onItemButtonLock)
        {
            return;
        }

        if (ApplicationController.onMoveLock)
        {
            return;
        }

        if (ApplicationController.onTimeLineLock)
        {
            return;
        }

        // The magic button is hidden only when Time.timeScale is exactly 1.
        if (Time.timeScale == 1.0f)
        {
            GameObject.FindWithTag("MagicButton").SendMessage("UnDispButton");
        }

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        // Items in any other state, such as ZOOM_ITEM or PUT_ITEM, get only the tap sound.
        if (ApplicationController.itemInfo[ApplicationController.itemTBL[_buttonNo]] == Const.ItemInfo.GET_ITEM)
        {
            ClearFrameImage();

            // Keeps at most one selected item among the slots: any other SELECT_ITEM entry reverts
            // to GET_ITEM and is saved once below, together with the new selection.
            for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
            {
                if (ApplicationController.itemTBL[i] == 99) continue;

                if (ApplicationController.itemInfo[ApplicationController.itemTBL[i]] == Const.ItemInfo.SELECT_ITEM)
                {
                    ApplicationController.itemInfo[ApplicationController.itemTBL[i]] = Const.ItemInfo.GET_ITEM;
                }
            }

            m_FrameImage[_buttonNo].material.SetColor("_Color", selectColor);
            ApplicationController.itemInfo[ApplicationController.itemTBL[_buttonNo]] = Const.ItemInfo.SELECT_ITEM;
            ApplicationController.SaveItemInfoProc();
        }
        else if (ApplicationController.itemInfo[ApplicationController.itemTBL[_buttonNo]] == Const.ItemInfo.SELECT_ITEM)
        {
            // Any ZOOM_ITEM left among the slots reverts to GET_ITEM before the board opens; the
            // tapped item itself keeps SELECT_ITEM here.
            for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
            {
                if (ApplicationController.itemTBL[i] == 99) continue;

                if (ApplicationController.itemInfo[ApplicationController.itemTBL[i]] == Const.ItemInfo.ZOOM_ITEM)
                {
                    ApplicationController.itemInfo[ApplicationController.itemTBL[i]] = Const.ItemInfo.GET_ITEM;
                    ApplicationController.SaveItemInfoProc();
                }
            }

            ZoomItemInfo info = new ZoomItemInfo(ApplicationController.itemTBL[_buttonNo], Const.ZoomItemType.ZOOM_ITEM);
            GameObject.FindWithTag("UIController").SendMessage("DispZoomItemBoard", info);
        }
    }

    private void ClearFrameImage()
    {
        for (int i = 0; i < m_FrameImage.Length; i++)
        {
            m_FrameImage[i].material.SetColor("_Color", noSelectColor);
        }
    }

    /// <summary>
    /// Untints only the first slot holding _itemNo; other slots keep their tint.
    /// </summary>
    private void ClearFrameImageItem(int _itemNo)
    {
        for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
        {
            if (ApplicationController.itemTBL[i] == _itemNo)
            {
                m_FrameImage[i].material.SetColor("_Color", noSelectColor);
                break;
            }
        }
    }

    public void OnItemButton2()
    {
        ItemButtonProc(1);
    }

    public void OnItemButton3()
    {
        ItemButtonProc(2);
    }

    public void OnItemButton4()
    {
        ItemButtonProc(3);
    }

    public void OnItemButton5()
    {
        ItemButtonProc(4);
    }

    public void OnItemButton6()
    {
        ItemButtonProc(5);
    }

    /// <summary>
    /// DeleteZoomItemProc hides the backdrop, so showing it must come last; reversing the order
    /// would leave the zoom view without its backdrop.
    /// </summary>
    private void ZoomItemProc(int _itemNo)
    {
        ApplicationController.itemInfo[_itemNo] = Const.ItemInfo.ZOOM_ITEM;
        ApplicationController.SaveItemInfoProc();
        DeleteZoomItemProc();
        DispZoomItem(_itemNo);
        m_ZoomItemBGObj.SetActive(true);
    }

    /// <summary>
    /// Builds the zoom model under m_ZoomItemSlot with the same local transforms used in a slot;
    /// the zoom slot's scale of 6 or 8 from InitItemProc makes it larger.
    /// </summary>
    private void DispZoomItem(int _itemNo)
    {
        if (_itemNo == Const.Item.TSUKI_PARTS_STATUS)
        {
            SetItemTsukiParts(m_ZoomItemSlot.transform);
        }
        else if (_itemNo == Const.Item.TANKEN_STATUS)
        {
            SetItemTanken(m_ZoomItemSlot.transform);
        }
        else
        {
            GameObject ObjItem = Instantiate(m_ItemObj[_itemNo], m_ZoomItemSlot.transform);
            SetItemTransform(ObjItem.transform, _itemNo);
        }
    }

    private void DeleteZoomItemProc()
    {
        DeleteZoomItem();
        m_ZoomItemBGObj.SetActive(false);
    }

    private void DeleteZoomItem()
    {
        foreach (Transform n in m_ZoomItemSlot.transform)
        {
            Destroy(n.gameObject);
        }
    }

    /// <summary>
    /// Swaps the zoomed model without touching the backdrop.
    /// </summary>
    private void ChangeZoomItemProc(int _itemNo)
    {
        DeleteZoomItem();
        DispZoomItem(_itemNo);
    }

    /// <summary>
    /// Unlike most lookups here, this redraws every slot holding _itemNo, not only the first;
    /// SetItemField then rebuilds each one and usually saves it.
    /// </summary>
    private void ChangeItemSlotProc(int _itemNo)
    {
        for (int i = 0; i < ApplicationController.itemTBL.Length; i++)
        {
            if (ApplicationController.itemTBL[i] == _itemNo)
            {
                foreach (Transform n in m_ItemSlot[i].transform)
                {
                    Destroy(n.gameObject);
                }

                SetItemField(i);
            }
        }
    }

    /// <summary>
    /// Adds a model to the zoom slot with the caller's position and scale. Rotation comes from the
    /// info when setRotate is true, otherwise from the item's Room10ItemPos row. Existing zoom
    /// models and the backdrop are left alone; DispZoomItemBGForHint toggles the backdrop.
    /// </summary>
    private void DispHintItem(DispHintItemInfo _info)
    {
        GameObject ObjItem = Instantiate(m_ItemObj[_info.itemNo], m_ZoomItemSlot.transform);

        ObjItem.transform.localPosition = _info.itemPos;
        if (_info.setRotate)
        {
            ObjItem.transform.localRotation = Quaternion.Euler(_info.itemRotate);
        }
        else
        {
            Entity_ItemPos entity = Resources.Load("Data/Room10ItemPos") as Entity_ItemPos;
            ObjItem.transform.localRotation = Quaternion.Euler(new Vector3(entity.sheets[0].list[_info.itemNo].rotatex, entity.sheets[0].list[_info.itemNo].rotatey, entity.sheets[0].list[_info.itemNo].rotatez));
        }
        ObjItem.transform.localScale = _info.itemScale;
    }

    private void DispZoomItemBGForHint(bool _active)
    {
        m_ZoomItemBGObj.SetActive(_active);
    }

    private void SetActiveItemSlot(bool _active)
    {
        m_GrpItemSlotObj.SetActive(_active);
    }

    /// <summary>
    /// Above 1, both pieces are drawn with fixed offsets and a shared rotation. For any other
    /// count, 0 included, only TSUKI_PARTS1 is drawn at its table row, whichever piece was picked.
    /// </summary>
    private void SetItemTsukiParts(Transform _parent)
    {
        if (ApplicationController.tsukiPartsCount > 1)
        {
            GameObject ObjKakezuki = Instantiate(m_ItemObj[Const.Item.TSUKI_PARTS1], _parent);
            GameObject ObjTsuki = Instantiate(m_ItemObj[Const.Item.TSUKI_PARTS2], _parent);
            ObjKakezuki.transform.localPosition = new Vector3(0.017f, -0.0111f, -0.0211f);
            ObjKakezuki.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 190.0f, 15.0f));

            ObjTsuki.transform.localPosition = new Vector3(-0.027f, 0.007f, 0.005f);
            ObjTsuki.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 190.0f, 15.0f));
        }
        else
        {
            GameObject ObjKakezuki = Instantiate(m_ItemObj[Const.Item.TSUKI_PARTS1], _parent);
            SetItemTransform(ObjKakezuki.transform, Const.Item.TSUKI_PARTS1);
        }
    }

    /// <summary>
    /// Draws one, two or three TANKEN models by count. Counts 3 and 2 use fixed offsets; every
    /// other count, 0 and values above 3 included, shows TANKEN1 alone at its table transform.
    /// </summary>
    private void SetItemTanken(Transform _parent)
    {
        if (ApplicationController.tankenCount == 3)
        {
            GameObject ObjTanken1 = Instantiate(m_ItemObj[Const.Item.TANKEN1], _parent);
            GameObject ObjTanken2 = Instantiate(m_ItemObj[Const.Item.TANKEN2], _parent);
            GameObject ObjTanken3 = Instantiate(m_ItemObj[Const.Item.TANKEN3], _parent);
            ObjTanken1.transform.localPosition = new Vector3(0.0294f, -0.0215f, -0.0233f);
            ObjTanken1.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -170.0f, 31.0f));

            ObjTanken2.transform.localPosition = new Vector3(-0.0307f, 0.0075f, 0.0057f);
            ObjTanken2.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -170.0f, 31.0f));

            ObjTanken3.transform.localPosition = new Vector3(0.0006f, -0.0048f, 0.0002f);
            ObjTanken3.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -170.0f, 31.0f));
        }
        else if (ApplicationController.tankenCount == 2)
        {
            GameObject ObjTanken1 = Instantiate(m_ItemObj[Const.Item.TANKEN1], _parent);
            GameObject ObjTanken2 = Instantiate(m_ItemObj[Const.Item.TANKEN2], _parent);
            ObjTanken1.transform.localPosition = new Vector3(0.017f, -0.0111f, -0.0211f);
            ObjTanken1.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 190.0f, 15.0f));

            ObjTanken2.transform.localPosition = new Vector3(-0.0104f, 0.0024f, 0.0021f);
            ObjTanken2.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 190.0f, 15.0f));
        }
        else
        {
            GameObject ObjTanken1 = Instantiate(m_ItemObj[Const.Item.TANKEN1], _parent);
            SetItemTransform(ObjTanken1.transform, Const.Item.TANKEN1);
        }
    }
}
