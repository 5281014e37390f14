/*
 * Animates a frog whose tongue shoots upward and then becomes a deadly area. Any collider entering
 * the trigger switches the frog to Shoot. The frog plays its lick animation, then casts a ray
 * straight up to find the target point. It slides the tongue tip there, and each frame rebuilds a
 * four-vertex tongue quad between startPoint and the tip. When the tongue arrives, SetDeadArea
 * stretches the box collider along the tongue and the frog holds that pose. OnEnable resets the
 * state, the tongue and the collider, so the frog can be reused.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class Frog : MonoBehaviour
{
    public FrogState state;

    public Transform startPoint;

    public Transform tounge;

    public MeshFilter toungeObject;

    public Vector3 rightOfset;

    public BoxCollider deadArea;

    private Mesh toungeMesh;

    private Vector3[] toungeVerts;

    private Vector3 targetPoint;

    private bool hasShoot;

    /// <summary>
    /// The timer starts at -1 instead of 0. Lerp clamps t at 0, so the tongue waits at startPoint
    /// for the first half of the timer's run.
    /// </summary>
    private float timer=-1;

    /// <summary>
    /// isFirstRun makes each state call Play only once after the frog enters that state.
    /// </summary>
    private bool isFirstRun=true;

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawLine(startPoint.position, startPoint.position + Vector3.up);
        Gizmos.DrawSphere(targetPoint, 0.5f);
    }

    public virtual void Start()
    {
        toungeMesh = toungeObject.mesh;
        toungeVerts = toungeMesh.vertices;
        hasShoot = false;
    }

    /// <summary>
    /// Runs the current state. Shoot plays the lick first, fires the ray once the animation stops,
    /// and then moves the tongue. Hold does nothing until OnEnable resets the frog.
    /// </summary>
    public virtual void Update()
    {
        switch (state)
        {
            case FrogState.Idle:
                {
                    if (isFirstRun)
                    {
                        animation.Play("idle");
                        isFirstRun = false;
                    }
                }
                break;
            case FrogState.Shoot:
                {
                    if (isFirstRun)
                    {
                        animation.Play("lick");
                        isFirstRun = false;
                    }
                    if (!hasShoot && !animation.isPlaying)
                        ShootRay();
                    if (hasShoot)
                    {
                        tounge.position = Vector3.Lerp(startPoint.position, targetPoint, timer);
                        UpdateToungeMesh();
                        // With the factor 8, the timer goes from -1 to 1 in 0.25 seconds. The tip
                        // waits at the start for 0.125 seconds, then reaches the target 0.125
                        // seconds later.
                        timer += Time.smoothDeltaTime * 8;
                        if (!(timer < 1))
                        {
                            // The dead area is resized only once the tongue has fully reached the
                            // target.
                            SetDeadArea();
                            state = FrogState.Hold;
                        }
                    }
                }
                break;
            case FrogState.Hold:
                {
                }
                break;
        }
    }

    public virtual void ShootRay()
    {
        RaycastHit hit;
        // If the upward ray hits nothing, targetPoint keeps its previous value. hasShoot is set
        // either way, so the ray is cast only once per shot.
        if (Physics.Raycast(startPoint.position, Vector3.up, out hit))
            targetPoint = hit.point;
        hasShoot = true;
    }

    /// <summary>
    /// The collider's tag is not checked, so any collider entering starts the shot. It also
    /// restarts the shot if the frog is already shooting or holding.
    /// </summary>
    public virtual void OnTriggerEnter(Collider col)
    {
        state = FrogState.Shoot;
        isFirstRun = true;
    }

    /// <summary>
    /// The box height becomes the distance from the frog to the tongue tip, and its centre sits at
    /// half that height. For example, a distance of 4 gives size.y 4 and center.y 2, covering local
    /// y from 0 to 4.
    /// </summary>
    public virtual void SetDeadArea()
    {
        float distance = Vector3.Distance(transform.position, tounge.position);
        Vector3 size = deadArea.size;
        size.y = distance;
        deadArea.size = size;
        Vector3 center = deadArea.center;
        center.y = distance * 0.5f;
        deadArea.center = center;
    }

    /// <summary>
    /// Puts the collider back to a 1-unit box from y 0 to 1 and pulls the tongue back to
    /// startPoint. It also resets the state, flags and timer to their values before a shot.
    /// </summary>
    public virtual void OnEnable()
    {
        Vector3 size = deadArea.size;
        size.y = 1;
        deadArea.size = size;
        Vector3 center = deadArea.center;
        center.y = 0.5f;
        deadArea.center = center;

        state = FrogState.Idle;
        hasShoot = false;
        tounge.position = startPoint.position;
        isFirstRun = true;
        timer = -1;
        UpdateToungeMesh();
    }

    /// <summary>
    /// Writes the first four vertices as a strip from the tip to startPoint, widened by rightOfset.
    /// The points are converted to this object's local space. The mesh must have at least four
    /// vertices. RecalculateBounds keeps culling in line with the new shape.
    /// </summary>
    public virtual void UpdateToungeMesh()
    {
        toungeVerts[0] = transform.InverseTransformPoint(tounge.position);
        toungeVerts[1] = transform.InverseTransformPoint(tounge.position + rightOfset);
        toungeVerts[2] = transform.InverseTransformPoint(startPoint.position);
        toungeVerts[3] = transform.InverseTransformPoint(startPoint.position + rightOfset);
        toungeMesh.vertices = toungeVerts;
        toungeMesh.RecalculateBounds();
    }

    public virtual void Main()
    {
    }
}
