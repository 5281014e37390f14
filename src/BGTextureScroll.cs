/*
 * Scrolls the main texture of this object's shared material at a steady rate: Start zeroes the
 * offset, then Update adds Speed times the smoothed frame time each frame and writes the result to
 * _MainTex.
 */
using System;
using UnityEngine;

[Serializable]
public class BGTextureScroll : MonoBehaviour
{
	public Material thisMaterial;
	public Vector2 Speed;
	private Vector2 currentOffset;

	public virtual void Start()
	{
		this.thisMaterial = ((MeshRenderer)this.GetComponent(typeof(MeshRenderer))).sharedMaterial;
		Vector2 mainTextureOffset = this.thisMaterial.mainTextureOffset;
		mainTextureOffset.x = 0f;
		this.thisMaterial.mainTextureOffset = mainTextureOffset;
		Vector2 textureOffset = this.thisMaterial.mainTextureOffset;
		textureOffset.y = 0f;
		this.thisMaterial.mainTextureOffset = textureOffset;
	}

	public virtual void Update()
	{
		this.currentOffset += this.Speed * Time.smoothDeltaTime;
		this.thisMaterial.SetTextureOffset("_MainTex", this.currentOffset);
		// Subtracting 2 once an axis reaches 2 keeps the stored offset bounded; for example, 2.1
		// becomes 0.1.
		if (this.currentOffset.x >= 2.0f)
		{
			this.currentOffset.x -= 2.0f;
		}
		if (this.currentOffset.y >= 2.0f)
		{
			this.currentOffset.y -= 2.0f;
		}
	}

	public virtual void Main()
	{
	}
}
