/*
 * On any collision, logs a message and broadcasts DestroyObject to the other object and its
 * children.
 */
using System;
using UnityEngine;

[Serializable]
public class Destroyer : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision col)
	{
		print("muere");
		col.gameObject.BroadcastMessage("DestroyObject");
	}

	public virtual void Main()
	{
	}
}
