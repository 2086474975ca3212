/*
 * Returns a spawned particle effect to the "Effect" pool once it has finished playing.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class FX_AutoDespawn : MonoBehaviour
{
    void OnSpawned()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while(true)
        {
            // Checks every 0.5 s; IsAlive(true) also counts child systems, so despawn waits for
            // all of them.
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true))
            {
                PoolManager.Pools["Effect"].Despawn(transform);
                break;
            }
        }
    }
}
