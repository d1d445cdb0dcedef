/*
 * Copies the three inspector-set prefabs into the seed classes' static slots on Awake, where seeds
 * read them when they spawn, then removes itself.
 */
using UnityEngine;

public class FieldMapStarter : MonoBehaviour
{
    [SerializeField]
    private GameObject itsFloorPrefab;
    [SerializeField]
    private GameObject itsWallPrefab;
    [SerializeField]
    private GameObject itsCornerPrefab;

    private void Awake()
    {
        FieldFloorSeed.SetPrefab(itsFloorPrefab);
        FieldWallSeed.SetPrefab(itsWallPrefab);
        FieldCornerSeed.SetPrefab(itsCornerPrefab);
        Destroy(this);
    }
}
