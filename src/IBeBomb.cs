/*
 * Contract for types that respond to a bomb at a given Vector3 position.
 */
using UnityEngine;

public interface IBeBomb
{
    void BeBomb(Vector3 pos);
}
