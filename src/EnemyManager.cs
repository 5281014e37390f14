/*
 * Runs a timed enemy spawner backed by a first-in, first-out pool. EnemyManagerObject instances
 * push themselves into EnemiesArea when they are disabled. SpawnEnemy takes the oldest one and
 * reactivates it. Update waits a random interval between minTimeCall and maxTimeCall. After each
 * spawn it shrinks maxTimeCall, so enemies arrive more and more often.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class EnemyManager : MonoBehaviour
{
    public GameObject[] enemiesArea1;

    public float maxTimeCall;

    public float minTimeCall;

    public float maxTimeDecay;

    public Array EnemiesArea;

    private float timer;

    private float spawnIn;

    public virtual void Start()
    {
        // The pool starts empty; enemies join it from EnemyManagerObject.OnDisable, which fires
        // when Start disables them, after every enemy's Awake has run.
        EnemiesArea = new Array();
        foreach (var enemy in enemiesArea1)
        {
            enemy.SetActiveRecursively(false);
        }
        spawnIn = RandomTime();
    }

    /// <summary>
    /// The timer adds up frame time until it reaches the chosen interval. Then a new interval is
    /// picked, the timer resets, and one enemy is spawned.
    /// </summary>
    public virtual void Update()
    {
        timer += Time.smoothDeltaTime;
        if (timer < spawnIn)
            return;
        spawnIn = RandomTime();
        print("spawning Enemy, next enemy will be spawn in " + spawnIn);
        timer = 0;
        SpawnEnemy();
        // The upper bound shrinks only while it is above the minimum. For example, with min 2, max
        // 5 and decay 1, the bound goes 4, 3, 2 and then stays at 2.
        if (maxTimeCall <= minTimeCall)
            return;
        maxTimeCall -= maxTimeDecay;
    }

    public virtual float RandomTime()
    {
        return UnityEngine.Random.Range(minTimeCall, maxTimeCall);
    }

    public virtual void ReturnToArray(GameObject enemy) =>
        EnemiesArea.Push(enemy);

    /// <summary>
    /// When the pool is empty, nothing spawns and the interval is still used up. Shift takes from
    /// the front and Push adds to the back, so the enemy that has waited longest comes back first.
    /// </summary>
    public virtual void SpawnEnemy()
    {
        if (EnemiesArea.length <= 0)
            return;
        GameObject enemyObj = (GameObject)EnemiesArea.Shift();
        enemyObj.SetActiveRecursively(true);
    }

    public virtual void Main()
    {
    }
}
