/*
 * Moves this camera toward a Player-tagged object, aiming at the player's position plus a shared
 * offset and an accelerometer tilt term. Because camOffset is static, CameraOffset triggers can
 * change it, and ResetCam restores the inspector value.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraLook : MonoBehaviour
{
	public Transform LookAt;
	public float cameraSpeed;
	public float accelerometerAnticipation;
	public Vector3 cameraOffset;
	[NonSerialized]
	public static Vector3 camOffset;
	private bool foundPlayer;
	private Vector3 accMovement;

	public CameraLook()
	{
		this.cameraSpeed = 1.5f;
		this.accelerometerAnticipation = 1f;
	}

	public virtual void SearchPlayer()
	{
		if (GameObject.FindGameObjectWithTag("Player"))
		{
			this.LookAt = (Transform)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Transform));
		}
	}

	public virtual void Start()
	{
		this.SearchPlayer();
		camOffset = this.cameraOffset;
	}

	public virtual void Update()
	{
		this.accMovement = new Vector3(Input.acceleration.y, 0f, Input.acceleration.x * -1f);
		if (!this.LookAt)
		{
			this.SearchPlayer();
		}
		else
		{
			// Each frame the camera closes a fraction of the gap, so it eases in: with cameraSpeed
			// 1.5 at 30 fps, a 10-unit gap shrinks by 0.5.
			Vector3 vector = this.LookAt.position - this.transform.position + camOffset + this.accMovement * this.accelerometerAnticipation;
			this.transform.Translate(vector * Time.deltaTime * this.cameraSpeed, Space.World);
		}
	}

	public virtual void ResetCam()
	{
		camOffset = this.cameraOffset;
	}

	public virtual void Main()
	{
	}
}
