/*
 * When it receives DestroyObject, spawns spawnObject (if one is set) at this position and
 * rotation, then destroys this GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class Desctructible : MonoBehaviour
{
	public GameObject spawnObject;

	public virtual void DestroyObject()
	{
		if (this.spawnObject)
		{
			UnityEngine.Object.Instantiate(this.spawnObject, this.transform.position, this.transform.rotation);
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
