/*
 * Replaces this placeholder on load: it instantiates itemToSpawn at the same position and rotation
 * under the same parent, then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemSpawner : MonoBehaviour
{
	public GameObject itemToSpawn;

	public virtual void Awake()
	{
		GameObject spawnedItem = (GameObject)UnityEngine.Object.Instantiate(this.itemToSpawn, this.transform.position, this.transform.rotation);
		spawnedItem.transform.parent = this.transform.parent;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
