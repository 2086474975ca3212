/*
 * Runs a timed effect sequence once the camera arrives. A crystal effect spawns from the Effect
 * pool, then the crystal is hidden and every EFFLaser object is despawned. Next a magic aura
 * spawns and the dragon saddle is shown. Finally the menu returns, the timeline unlocks and screen
 * 643 opens.
 */
using UnityEngine;
using System.Collections;

public class Screen642 : ScreenController {
    protected override void MoveEndProc() {
        base.MoveEndProc();
        StartCoroutine(AnimeProc());
    }

    IEnumerator AnimeProc() {
        yield return new WaitForSeconds(1f);
        Transform crystalPrefab = PathologicalGames.PoolManager.Pools["Effect"].prefabs["EFF_crystal"];
        PathologicalGames.PoolManager.Pools["Effect"].Spawn(crystalPrefab, new Vector3(-0.024f, 1.29f, -3.552f), Quaternion.identity);

        yield return new WaitForSeconds(0.5f);
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("UnDispCrystal");
        GameObject[] laserEffectObj = GameObject.FindGameObjectsWithTag("EFFLaser");
        for (int i = 0; i < laserEffectObj.Length; i++) {
            // Despawn hands each laser transform back to the Effect pool for reuse instead of
            // destroying it.
            PathologicalGames.PoolManager.Pools["Effect"].Despawn(laserEffectObj[i].transform);
        }

        yield return new WaitForSeconds(0.5f);
        Transform auraPrefab = PathologicalGames.PoolManager.Pools["Effect"].prefabs["EFF_MagicAura_B_Runic"];
        PathologicalGames.PoolManager.Pools["Effect"].Spawn(auraPrefab, new Vector3(0.029f, 0.83f, -3.692f), Quaternion.identity);

        yield return new WaitForSeconds(0.5f);
        GameObject.FindWithTag("RoomController").transform.Find("Floor1F").SendMessage("DispDragonSaddle");

        yield return new WaitForSeconds(1.5f);
        GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
        // The timeline lock is released only here, after 4 seconds of waits in total (1 + 0.5 +
        // 0.5 + 0.5 + 1.5).
        ApplicationController.onTimeLineLock = false;

        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 643);
    }
}
