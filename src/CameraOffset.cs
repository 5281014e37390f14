/*
 * Replaces CameraLook's shared camera offset when any collider enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraOffset : MonoBehaviour
{
	public Vector3 newOffset;

	public virtual void OnTriggerEnter()
	{
		CameraLook.camOffset = this.newOffset;
	}

	public virtual void Main()
	{
	}
}
