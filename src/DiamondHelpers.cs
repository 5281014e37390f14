/*
 * Spins the object about its local z axis at rotateSpeed degrees per second, using the smoothed
 * frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class DiamondHelpers : MonoBehaviour
{
	public float rotateSpeed;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.transform.Rotate(0, 0, this.rotateSpeed * Time.smoothDeltaTime);
	}

	public virtual void Main()
	{
	}
}
