/*
 * Spawns enemies at random points along configured edges. Start waits spawnStats.waitTime before
 * it starts the Spawn coroutine, which spawns one enemy and then waits timeBetweenSpawns seconds
 * while alive stays true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class Spawner : MonoBehaviour
{
    [SerializeField] private Stats stats;
    [System.Serializable]
    public struct TransformPair
    {
        public Transform a;
        public Transform b;
        
        /// <summary>
        /// Returns a uniform random point on the segment from a to b; for a at (0,0), b at (10,0)
        /// and a value of 0.25, the result is (2.5,0).
        /// </summary>
        public Vector3 GetPositionBetween()
        {
            // Generate a random value between 0 and 1
            float randomValue = Random.Range(0f, 1f);
    
            // Interpolate between A and B using the random value
            return Vector3.Lerp(a.position, b.position, randomValue);
        }
    }
    [SerializeField] private Bubble bubble;
    [SerializeField] private List<TransformPair> spawnEdges = new();
    [SerializeField] private List<Enemy> enemyTypes = new();
    private bool alive = true;

    private void Start()
    {
        Invoke(nameof(StartSpawning),stats.spawnStats.waitTime);
    }

    public void StartSpawning()
    {
        StartCoroutine(nameof(Spawn));

    }
    public IEnumerator Spawn()
    {
        while (alive) 
        {
            SpawnSomething();
            yield return new WaitForSeconds(stats.spawnStats.timeBetweenSpawns); // Wait before spawning again
        }
    }

    void SpawnSomething()
    {
        // The integer Random.Range excludes its upper bound, so with 3 edges i is 0, 1 or 2; an
        // empty list makes the index fail.
        int i = Random.Range(0, spawnEdges.Count);
        var pos = spawnEdges[i].GetPositionBetween();

        int enemyIDX = Random.Range(0, enemyTypes.Count);
        var e = Instantiate(enemyTypes[enemyIDX], pos, Quaternion.identity);
        // Each enemy receives the shared bubble and its spawn position.
        e.Init(bubble,pos);
    }
}
