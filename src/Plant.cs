/*
 * Aims a biting plant at whatever enters its trigger. Entering switches to Bitting, stores the
 * collider's transform as the target, and plays "bite". The aim bone then turns toward the target
 * every frame. Leaving switches back to Idle, unless the "die" animation is enabled. OnEnable
 * resets the state and the bone pose.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class Plant : MonoBehaviour
{
    public PlantStats state;

    public Transform aimBone;

    public Animation animations;

    private Transform playerTarget;

    private Quaternion originalRotation;

    private bool isFirstRun;

    public virtual void Awake()
    {
        originalRotation = aimBone.transform.rotation;
        isFirstRun = true;
    }

    /// <summary>
    /// isFirstRun is not reset here. Idle replays its animation only after a trigger event sets
    /// isFirstRun again.
    /// </summary>
    public virtual void OnEnable()
    {
        state = PlantStats.Idle;
        aimBone.eulerAngles = new Vector3(0, 90, 270);
    }

    public virtual void Update()
    {
        switch (state)
        {
            // In Idle the bone aims once, on entry. In Bitting it re-aims every frame to follow
            // the target.
            case PlantStats.Idle:
                {
                    if (isFirstRun)
                    {
                        animations.animation.Play("idle");
                        isFirstRun = false;
                        // After LookAt, the y and z angles are forced back to 90 and 270. Only the
                        // x angle from LookAt is kept, so the bone swings in one plane.
                        aimBone.LookAt(playerTarget);
                        aimBone.eulerAngles = new Vector3(aimBone.eulerAngles.x, 90, 270);
                    }
                }
                break;
            case PlantStats.Bitting:
                {
                    if (isFirstRun)
                    {
                        animations.animation.Play("bite");
                        isFirstRun = false;
                    }
                    aimBone.LookAt(playerTarget);
                    aimBone.eulerAngles = new Vector3(aimBone.eulerAngles.x, 90, 270);
                }
                break;
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        state = PlantStats.Bitting;
        isFirstRun = true;
        playerTarget = col.gameObject.transform;
    }

    /// <summary>
    /// A plant playing its death animation stays in its current state instead of going back to
    /// Idle.
    /// </summary>
    public virtual void OnTriggerExit(Collider col)
    {
        if (animations.animation["die"].enabled)
            return;
        state = PlantStats.Idle;
        isFirstRun = true;
    }

    public virtual void Main()
    {
    }
}
