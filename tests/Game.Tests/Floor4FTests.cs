/*
 * Provides MiddleFloorTest, the shared base for the floor tests, and the fourth floor's tests
 * built on it. Continue writes a save with the given events and items, continues it, and waits for
 * the floor's first screen. Go walks to a screen and runs one frame, and the other helpers read
 * static ApplicationController state, find objects under the room controller, and compare
 * positions and angles with tolerances. The fourth floor tests use these helpers to light the
 * torch, drive off the spider, catch the gold key, unlock the door down to 3F, open the bookshelf
 * and dresser, keep dial turns across a reload, and check that a saved floor is rebuilt on entry.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Const.EventInfo;
using static Const.Item;

// Continues a saved game on a floor and moves as the scene's screen buttons do.
public abstract class MiddleFloorTest : GameTest
{
    // A save on the floor with these events ON and these items in slots 1, 2, ...; then Continue.
    protected static void Continue(int floor, int[] events = null, params int[] items)
    {
        // A null events array is saved as no events on.
        SaveGame(floor, events ?? new int[0], items);
        ContinueGame();
        // The start screen is 300 plus 100 for each step the floor constant lies from FLOOR_4F, so
        // Continue(FLOOR_4F) waits for 300.
        Arrive(300 + 100 * (floor - Const.Floor.FLOOR_4F));
    }

    /// <summary>
    /// These read ApplicationController's static state anew on every access.
    /// </summary>
    protected static bool[] Magic => ApplicationController.selectMagic;
    protected static int Now => ApplicationController.nowScreenNo;
    protected static bool TimeLineLock => ApplicationController.onTimeLineLock;
    protected static int[] Slots => ApplicationController.itemTBL;
    protected static int[] ItemInfo => ApplicationController.itemInfo;

    /// <summary>
    /// Changes only the fire magic flag, leaving timeScale and the other flags as they are.
    /// </summary>
    protected static void Fire(bool on) => Magic[Const.Magic.FIRE] = on;

    protected static void Go(int screen)
    {
        // Runs one frame after Walk, before the caller's next check.
        Walk(screen);
        Host.RunFrame();
    }

    /// <summary>
    /// Paths are relative to the object tagged RoomController. Transform.Find returns null for a
    /// missing path, so Find and Obj throw on it.
    /// </summary>
    protected static T Find<T>(string path) where T : Component
        => GameObject.FindWithTag("RoomController").transform.Find(path).GetComponent<T>();

    protected static GameObject Obj(string path) => GameObject.FindWithTag("RoomController").transform.Find(path).gameObject;

    /// <summary>
    /// FindObjectOfType returns an active object of that type or null, so a screen that is not
    /// showing gives null.
    /// </summary>
    protected static T OnScreen<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

    protected static ItemController Items => GameObject.FindWithTag("ItemController").GetComponent<ItemController>();

    /// <summary>
    /// An event counts as on only when the in-memory table and its saved PlayerPrefs key both say
    /// ON. For example, On(38) reads eventInfo[38] and the key EventInfo38, with 0 if that key is
    /// missing.
    /// </summary>
    protected static bool On(int e) => ApplicationController.eventInfo[e] == Const.EventInfo.ON
        && PlayerPrefs.GetInt("EventInfo" + e, 0) == Const.EventInfo.ON;

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>
    /// Sums the error over all three axes. Offsets of 0.004 on each axis give 0.012 and fail, even
    /// though each one alone is small.
    /// </summary>
    protected static bool Near(Vector3 a, Vector3 b)
        => System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y) + System.Math.Abs(a.z - b.z) < 0.01f;

    /// <summary>
    /// Wraps the difference into -180 to 180 before comparing. For a=-40 and b=320, the difference
    /// -360 gives -0, then 540, then 180, then 0, so they match. The +540 keeps C#'s sign-keeping %
    /// from going negative.
    /// </summary>
    protected static bool Angle(float a, float b) => System.Math.Abs(((a - b) % 360f + 540f) % 360f - 180f) < 0.5f;

    /// <summary>
    /// Checks each object's own active flag, ignoring its parents, and names the object in the
    /// failure message.
    /// </summary>
    protected static void Shown(bool shown, params GameObject[] objects)
    {
        foreach (GameObject o in objects)
        {
            Assert.True(o.activeSelf == shown, o.name);
        }
    }

    /// <summary>
    /// Because activeInHierarchy is used, the menu counts as hidden when any of its parents is
    /// inactive too.
    /// </summary>
    protected static bool MenuShown => UI.GetComponent<UIController>().m_MenuButtonGroupObj.activeInHierarchy;
}

public class Floor4FTests : MiddleFloorTest
{
    static readonly int F4 = Const.Floor.FLOOR_4F;

    static GameObject F(string path) => Obj("Floor4F/" + path);

    [Fact]
    public void TorchLightsWithFireOnlyAndOnce()
    {
        Continue(F4);
        Go(301);
        GameObject dark = Items.transform.Find("ItemBGCanvas/DarkImage").gameObject;
        // The dark overlay shows while the torch is unlit, and a tap without fire leaves it.
        Assert.True(dark.activeSelf);

        OnScreen<Screen301>().OnTaimatsuButton();
        Assert.True(!On(17) && dark.activeSelf);

        Fire(true);
        OnScreen<Screen301>().OnTaimatsuButton();
        OnScreen<Screen301>().OnTaimatsuButton();
        // Two fire taps set event 17, hide the overlay, and leave a single EFFFire at world height
        // 16.571.
        Assert.True(On(17) && !dark.activeSelf);
        Assert.True(Near(new Vector3(0f, 16.571f, 4.62f), Assert.Single(Tagged("EFFFire")).transform.position));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SpiderWandersWalksOffWithoutFireAndFleesBurnedOn321()
    {
        Continue(F4);
        var kumo = Find<F4Kumo>("Floor4F/F4_kumo");
        var anime = kumo.GetComponent<Animator>();
        Vector3 start = kumo.transform.localPosition;
        // Waits until the spider's Animator has received a Walk trigger, then 2.1 s more, after
        // which it has left its start position.
        RunUntil(() => Host.Triggers(anime).Contains("Walk"), 10.5f);
        Host.RunSeconds(2.1f);
        Assert.False(Near(start, kumo.transform.localPosition));

        // Fire away from screen 321 does nothing.
        Fire(true);
        kumo.OnTapButton();
        Assert.False(On(23));

        Go(321);
        Fire(false);
        // On 321 without fire, two taps add exactly one Walk trigger to those counted so far.
        int walks = Host.Triggers(anime).Count(t => t == "Walk");
        kumo.OnTapButton();
        kumo.OnTapButton();
        Assert.Equal(walks + 1, Host.Triggers(anime).Count(t => t == "Walk"));

        Fire(true);
        kumo.OnTapButton();
        // With fire on 321, event 23 turns on. After 3 s on 322 the spider sits at its flight
        // position and has been sent Runaway.
        Assert.True(On(23));
        Arrive(322);
        Host.RunSeconds(3f);
        Assert.True(Near(new Vector3(4.18f, 6f, 1.55f), kumo.transform.localPosition));
        Assert.Contains("Runaway", Host.Triggers(anime));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CobwebIsTakenOnce()
    {
        // With event 23 on, the cobweb to pick up is shown and its remains hidden.
        Continue(F4, new[] { 23 });
        GameObject pickup = F("get_item_kumonosu");
        Shown(true, pickup);
        Shown(false, F("F4_kumonosu_zangai"));
        Go(322);

        OnScreen<Screen322>().OnKumonosuButton();
        OnScreen<Screen322>().OnKumonosuButton();
        Assert.True(On(SAVE_BUTSUZONKO_KUMONOSU));
        // Slot 1 still reads 99 after KUMONOSU lands in slot 0, so the second tap added nothing.
        // The pickup hides and the remains show.
        Assert.Equal(new[] { KUMONOSU, 99 }, Slots.Take(2));
        Shown(false, pickup);
        Shown(true, F("F4_kumonosu_zangai"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NetCatchesTheGoldKeyOnlyDuringTimeStop()
    {
        Continue(F4, null, MUSHI_AMI);
        Select(1);
        GameObject[] keys = Tagged("FlyingKey");
        // The net is selected before any tap. There are five FlyingKey objects, and exactly one
        // has a material named gold.
        Assert.Equal(5, keys.Length);
        GameObject gold = Assert.Single(keys, k => k.transform.Find("F4_flyingKey").GetComponent<SkinnedMeshRenderer>().material.name == "gold");
        GameObject fake = keys.First(k => k != gold);

        // The net without time stop: the key flies off.
        Vector3 before = fake.transform.localPosition;
        fake.GetComponent<F4FlyingKey>().OnTapKey();
        Host.RunSeconds(1.1f);
        Assert.False(Near(before, fake.transform.localPosition));

        // Time stop, as the time stop board leaves it.
        Magic[Const.Magic.TOKI] = true;
        Time.timeScale = 0f;
        // In stopped time the net catches the fake key, leaving one key fewer, and the net stays
        // selected.
        fake.GetComponent<F4FlyingKey>().OnTapKey();
        Host.RunFrame();
        Assert.Equal(4, Tagged("FlyingKey").Length);
        Assert.Equal(Const.ItemInfo.SELECT_ITEM, ItemInfo[MUSHI_AMI]);

        // The gold key turns event 30 on, deletes the net, and puts KEY_4F in slot 0.
        gold.GetComponent<F4FlyingKey>().OnTapKey();
        Host.RunFrame();
        Assert.Equal(3, Tagged("FlyingKey").Length);
        Assert.True(On(30) && ItemInfo[MUSHI_AMI] == Const.ItemInfo.DELETE_ITEM && Slots[0] == KEY_4F);

        // Without the net selected a key is left alone.
        Tagged("FlyingKey")[0].GetComponent<F4FlyingKey>().OnTapKey();
        Host.RunFrame();
        Assert.Equal(3, Tagged("FlyingKey").Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DoorUnlocksOpensAndLeadsDownTo3F()
    {
        Continue(F4, null, KEY_4F);
        Go(310);
        // The 316 button stays hidden while the door is locked.
        Assert.False(OnScreen<Screen310>().m_ScreenButton316Obj.activeSelf);
        OnScreen<Screen310>().OnDoorButton();
        Arrive(311);

        Select(1);
        Tap<UseItemButton>(k => k.m_ItemNo == KEY_4F); // the key used on the lock
        Arrive(312);
        Assert.True(Slots[0] == 99);
        // The key animation holds the timeline lock, with the menu hidden, until 313.
        Assert.True(TimeLineLock && !MenuShown);
        Arrive(313);
        Assert.False(TimeLineLock || F("anime_key4f").activeSelf);
        Arrive(310);
        // TOBIRA_UNLOCK is on, the door stands at -70 degrees, and the 316 button appears.
        Assert.True(On(TOBIRA_UNLOCK) && Angle(-70f, F("F4_tobira").transform.localEulerAngles.y) && MenuShown);
        Shown(true, OnScreen<Screen310>().m_ScreenButton316Obj);

        OnScreen<Screen310>().OnDoorButton();
        Arrive(315);
        RunUntil(() => Now == 400);
        // Through the open door the game reaches 315 and then 400, and the saved floor becomes
        // FLOOR_3F. The -1 default shows up only if the key is missing.
        Assert.Equal(Const.Floor.FLOOR_3F, PlayerPrefs.GetInt(Const.PlayerPrefsKey.Floor, -1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BookshelfOpensOn337AndClosesOn330WhereTheKeyStoneUnlocks()
    {
        Continue(F4);
        Transform left = F("F4_hondana_hirakiL").transform, right = F("F4_hondana_hirakiR").transform;
        Go(330);
        // Arriving on 330 before the key stone is found leaves the shelf locked.
        Assert.False(On(SAVE_HONDANA_KAGISEKI_UNLOCK));

        // Once the key stone is found in the cat's corner, arriving on 330 unlocks the shelf.
        Go(340);
        Assert.True(On(SAVE_HONDANA_KAGISEKI_GET));
        Go(330);
        Assert.True(On(SAVE_HONDANA_KAGISEKI_UNLOCK));
        Go(337);
        Host.RunSeconds(1.3f);
        // After 1.3 s on 337 the shelf doors stand at +100 and -100 degrees, and back on 330 they
        // return to 0.
        Assert.True(Angle(100f, left.localEulerAngles.y) && Angle(-100f, right.localEulerAngles.y));

        Go(330);
        Host.RunSeconds(1.3f);
        Assert.True(Angle(0f, left.localEulerAngles.y) && Angle(0f, right.localEulerAngles.y));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DresserDoorsAndDrawerOpenOn361And371AndCloseOn355()
    {
        // Event 28 on lets the dresser open across 361 and 371.
        Continue(F4, new[] { 28 });
        Transform left = F("F4_eraso_tansu_hirakiL").transform, drawer = F("F4_eraso_tansu_hikidashi").transform;
        Go(361);
        Go(371);
        Host.RunSeconds(1.3f);
        // The left door reaches 85 degrees and the drawer moves out along x from -3.2 to -3.485.
        // On 355 both return, and RoomController's two static open flags are cleared.
        Assert.True(Angle(85f, left.localEulerAngles.y) && Near(drawer.localPosition, new Vector3(-3.485f, 0.6f, 2.4f)));

        Go(355);
        Host.RunSeconds(1.3f);
        Assert.True(Angle(0f, left.localEulerAngles.y) && Near(drawer.localPosition, new Vector3(-3.2f, 0.6f, 2.4f)));
        Assert.False(RoomController.m_OnF4OpenErasoTansuHiraki || RoomController.m_OnF4OpenErasoTansuHikidashi);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DresserDialsAreKeptAfterAReloadAndAt270_180_180UnlockTheDrawer()
    {
        Continue(F4);
        Go(361);
        // Six, four and three presses on dials 0, 1 and 2 leave event 28 off.
        int[] turns = { 6, 4, 3 };
        for (int dial = 0; dial < 3; dial++)
        {
            for (int i = 0; i < turns[dial]; i++)
            {
                OnScreen<Screen361>().OnDialButton(dial);
            }
        }
        Assert.False(On(28));

        Host.Reset();
        // After Host.Reset the game is continued without a new save. The turns come back from what
        // the game stored: shikakeDial3Pass equals {6, 4, 3}, and dial 3 shows the matching
        // rotation.
        ContinueGame();
        Arrive(300);
        Assert.Equal(turns, ApplicationController.shikakeDial3Pass);
        Transform dial3 = F("F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial3").transform;
        Assert.True(Quaternion.Angle(Quaternion.Euler(135f, 0f, 0f), dial3.localRotation) < 0.5f);
        Go(361);
        // A fourth press on dial 2 turns event 28 on.
        OnScreen<Screen361>().OnDialButton(2);
        Assert.True(On(28));
        Go(371);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CatOrnamentVanishesOnceTheMemoIsReadAndPawPrintsLeadToTheOpenLid()
    {
        Continue(F4);
        Go(340);
        // Without event 35, the ornament's button does nothing and the screen stays 340.
        OnScreen<Screen340>().OnNekoOkimonoButton();
        Host.RunFrame();
        Assert.Equal(340, Now);

        Host.Reset();
        Continue(F4, new[] { 35 });
        var statue = Find<MeshRenderer>("Floor4F/F4_neko_okimono");
        Go(340);
        OnScreen<Screen340>().OnNekoOkimonoButton();
        Arrive(342);
        Assert.True(TimeLineLock && !MenuShown);
        // With event 35 on, the ornament's _Progress material value falls below 0.5 and four
        // Ashiato objects appear. By 344 they are gone, the lid has moved, and event 36 is on.
        RunUntil(() => statue.material.GetFloat("_Progress") < 0.5f);
        RunUntil(() => Tagged("Ashiato").Length == 4);
        Arrive(344, 15f);

        Assert.Empty(Tagged("Ashiato"));
        Assert.True(Near(new Vector3(-3.398f, 1.2387f, -3.396f), F("F4_neko_shikake_futa").transform.localPosition));
        Assert.True(!TimeLineLock && MenuShown && On(36));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FloorIsRebuiltFromTheSavedEventsOnEachEntry()
    {
        Continue(F4, new[] { 17, 21, 23, 24, 30, 31, 36 });
        // The saved events rebuild the lit torch with no flying keys left, the spider and cat
        // ornament gone, the cobweb remains shown, the door at -70 degrees and the lid moved.
        Assert.True(Tagged("EFFFire").Length == 1 && Tagged("FlyingKey").Length == 0);
        Shown(false, F("F4_kumo"), F("F4_neko_okimono"));
        Shown(true, F("F4_kumonosu_zangai"));
        Assert.True(Angle(-70f, F("F4_tobira").transform.localEulerAngles.y));
        Assert.True(Near(new Vector3(-3.398f, 1.2387f, -3.396f), F("F4_neko_shikake_futa").transform.localPosition));

        // Leaving removes the torch fire; coming back lights one again and shuts the bookshelf.
        Go(337);
        Host.RunSeconds(1.3f);
        var room = GameObject.FindWithTag("RoomController");
        room.SendMessage("MoveFloor", Const.Floor.FLOOR_3F);
        Assert.Empty(Tagged("EFFFire"));
        room.SendMessage("MoveFloor", Const.Floor.FLOOR_4F);
        Arrive(300);
        Assert.Single(Tagged("EFFFire"));
        Assert.True(Angle(0f, F("F4_hondana_hirakiL").transform.localEulerAngles.y));
        Assert.Empty(Host.Errors);
    }
}
