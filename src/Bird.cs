/*
 * Spawns a bird near the right screen edge, makes it match the player's height, and then shoots it
 * forward. Start and OnEnable both run the Spawn coroutine, which places the bird and hides it
 * again after six seconds. Update moves the bird through three states: Searching, then Preparing,
 * then Flying. The bird reads the player's height and speed from PlayerMovement's static fields.
 * It reads its spawn depth from GameManager.playerDistance.
 */
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Bird : MonoBehaviour
{
    public BirdState state;

    public float heightTolerance;

    public float flySpeed;

    public float shotSpeed;

    public MeshRenderer mesh;

    private Camera gameCamera;

    private Transform thisTransform;

    private float height;

    public virtual void Start()
    {
        // Start caches the camera and transform. Spawn needs both of them after its first yield.
        gameCamera = (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
        state = BirdState.Searching;
        thisTransform = (Transform)GetComponent(typeof(Transform));
        StartCoroutine(Spawn());
    }

    /// <summary>
    /// Each frame moves the bird according to its state. The state only moves forward: Searching,
    /// then Preparing, then Flying. Only Spawn sets it back to Searching.
    /// </summary>
    public virtual void Update()
    {
        switch (state)
        {
            // Searching climbs or sinks toward the player's height at flySpeed. It also drifts
            // forward at 90% of the player's speed, so it keeps pace just behind the player.
            case BirdState.Searching:
                {
                    Vector3 position = thisTransform.position;
                    if (!(position.y > PlayerMovement.playerHeight))
                        position.y += flySpeed * Time.smoothDeltaTime;
                    else
                        position.y -= flySpeed * Time.smoothDeltaTime;
                    thisTransform.position = position;
                    position = thisTransform.position;
                    position.x += PlayerMovement.playerSpeed * 0.9f * Time.smoothDeltaTime;
                    thisTransform.position = position;
                    // Both checks must pass before the dive starts, so the bird must be inside the
                    // tolerance band. For example, with playerHeight 5 and heightTolerance 0.5,
                    // the dive starts once y is between 4.5 and 5.5.
                    if (!(thisTransform.position.y < (PlayerMovement.playerHeight - heightTolerance)))
                    {
                        if (!(thisTransform.position.y > (PlayerMovement.playerHeight + heightTolerance)))
                        {
                            state = BirdState.Preparing;
                            animation.Play("dive");
                        }
                    }
                }
                break;
            // Preparing keeps following the player's height at 20% of flySpeed, with no forward
            // drift. It stays in this state until the dive animation ends.
            case BirdState.Preparing:
                {
                    Vector3 position = thisTransform.position;
                    if (!(position.y > PlayerMovement.playerHeight))
                        position.y += flySpeed * 0.2f * Time.smoothDeltaTime;
                    else
                        position.y -= flySpeed * 0.2f * Time.smoothDeltaTime;
                    thisTransform.position = position;
                    if (!animation.isPlaying)
                        state = BirdState.Flying;
                }
                break;
            // Flying only moves forward at shotSpeed. The bird no longer follows the player's
            // height.
            case BirdState.Flying:
                {
                    Vector3 position = thisTransform.position;
                    position.x += shotSpeed * Time.smoothDeltaTime;
                    thisTransform.position = position;
                }
                break;
        }
    }
    public virtual void OnEnable() =>
        this.StartCoroutine(Spawn());
    public virtual IEnumerator Spawn() {
        // The first use of gameCamera and thisTransform waits one frame. On the first enable,
        // Start has assigned them by then.
        yield return null;
        // Range with integers excludes the maximum, so randomPos is 0 or 1. That puts the spawn
        // point at the bottom or top edge of the screen.
        int randomPos = UnityEngine.Random.Range(0, 2);
        // The spawn point is at 90% of the screen width, so 900 on a 1000-pixel screen. Its depth
        // is three units less than playerDistance.
        Vector3 spawnPoint = new Vector3(Screen.width - Screen.width * 0.1f, (Screen.height * randomPos), GameManager.playerDistance - 3);
        Vector3 spawnPos = gameCamera.ScreenToWorldPoint(spawnPoint);
        thisTransform.position = spawnPos;
        state = BirdState.Searching;
        animation.Play("fly");
        // After six seconds the whole object is deactivated.
        yield return new WaitForSeconds(6);
        gameObject.SetActiveRecursively(false);
    }

    public virtual void Main()
    {
    }
}
