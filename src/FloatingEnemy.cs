/*
 * Moves a floating enemy across the screen on a sine wave and respawns it when it can no longer be
 * seen. Spawn picks a random height at the right screen edge, at the player's depth. It also
 * resets the centre line of the wave. Update keeps bobbing the enemy around that line while moving
 * it along x at speed.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class FloatingEnemy : MonoBehaviour
{
    public Transform thisTransform;

    public float frequency;

    public float lenght;

    public float speed;

    public Camera gameCamera;

    public MeshRenderer enemyMesh;

    private float height;

    private float originalHeight;

    public virtual void Start()
    {
        gameCamera = (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
        thisTransform = (Transform)GetComponent(typeof(Transform));
        originalHeight = thisTransform.position.y;
        Spawn();
    }

    public virtual void Update()
    {
        // The sine of the game time keeps height between -1 and 1. With lenght 2, y swings from
        // originalHeight - 2 to originalHeight + 2.
        height = Mathf.Sin(Time.time * frequency);
        Vector3 position = thisTransform.position;
        position.y = originalHeight + height * lenght;
        thisTransform.position = position;
        position = thisTransform.position;
        position.x += speed * Time.smoothDeltaTime;
        thisTransform.position = position;
        // Once the mesh is not rendered by any camera, the enemy jumps back to a new spawn point.
        if (!enemyMesh.isVisible)
            Spawn();
    }

    public virtual void Spawn()
    {
        // Both bounds are integers, so this picks a whole pixel row from 0 up to Screen.height -
        // 1.
        float randomValue = UnityEngine.Random.Range(0, Screen.height);
        Vector3 screenPosition = new Vector3(Screen.width, randomValue, GameManager.playerDistance);
        Vector3 spawnPos = gameCamera.ScreenToWorldPoint(screenPosition);
        thisTransform.position = spawnPos;
        // Resetting originalHeight centres the wave on the new spawn height, so the enemy does not
        // snap back to its old height.
        originalHeight = spawnPos.y;
    }

    public virtual void Main()
    {
    }
}
