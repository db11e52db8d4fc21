/*
 * Publishes inspector-assigned prefabs through a static instance set on Awake, so other scripts
 * can reach them without their own references.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    public static GamePrefabs instance;

    public GameObject coinParticle;
    public GameObject coinPrefab;
    public GameObject enemyDestroyedParticles;
    public GameObject dustPrefab;
    public GameObject misteryBox;

    private void Awake()
    {
        instance = this;
    }
}
