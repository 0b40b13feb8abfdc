/*
 * Hooks an implementer runs when it is spawned and when unspawned.
 */
using UnityEngine;

public interface IReusable 
{
    void OnSpawn();

    void OnUnSpawn();
}
