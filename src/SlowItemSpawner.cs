/*
 * On Awake, replaces each child marker with a copy of itemToSpawn at the marker's position and
 * rotation, parented to this object's parent, then destroys the markers and this object.
 */
using System;
using UnityEngine;

[Serializable]
public class SlowItemSpawner : MonoBehaviour
{
	public GameObject itemToSpawn;
	public PieceManager pieceManager;

	public virtual void Awake()
	{
		this.SlowSpawnItem();
	}

	public virtual void SlowSpawnItem()
	{
		foreach (Transform item in this.transform)
		{
			GameObject spawnedItem = (GameObject)UnityEngine.Object.Instantiate(this.itemToSpawn, item.transform.position, item.transform.rotation);
			spawnedItem.transform.parent = this.transform.parent;
			UnityEngine.Object.Destroy(item.gameObject);
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
