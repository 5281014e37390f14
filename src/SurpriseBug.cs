/*
 * Runs a bug that breaks open and drops one random item. Initialize runs on Awake, OnEnable and
 * OnDisable. It hides every spawnable item, plays idle and turns the collider on. DestroyObject
 * picks an item, plays the explosion and emits hit particles, then hides the bug body one frame
 * later.
 */
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SurpriseBug : MonoBehaviour
{
    public GameObject bugGameObject;

    public GameObject[] spawneableObjects;

    public ParticleSystem hitParticles;

    public GameObject animations;

    public virtual void OnEnable() =>
        Initialize();

    public virtual void OnDisable() =>
        Initialize();

    public virtual void Awake() =>
        Initialize();

    public virtual IEnumerator DestroyObject() {
        // Range with integers excludes the maximum, so the index is always valid while the array
        // is not empty.
        int randomItem = UnityEngine.Random.Range(0, spawneableObjects.Length);
        SpawnObject(randomItem);
        hitParticles.Emit(10);
        yield return null;
        bugGameObject.SetActive(false);
    }

    /// <summary>
    /// Turning the collider off stops any more hits from triggering a second spawn until Initialize
    /// turns it back on.
    /// </summary>
    public virtual void SpawnObject(int objectId)
    {
        animations.animation.PlayQueued("explode", QueueMode.PlayNow);
        spawneableObjects[objectId].SetActive(true);
        collider.enabled = false;
    }

    public virtual void Initialize()
    {
        foreach (var spawneable in spawneableObjects)
        {
            spawneable.SetActiveRecursively(false);
        }
        // PlayNow switches to idle at once instead of waiting for the current animation to finish.
        animations.animation.PlayQueued("idle", QueueMode.PlayNow);
        collider.enabled = true;
    }

    public virtual void Main()
    {
    }
}
