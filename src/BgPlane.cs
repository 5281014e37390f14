/*
 * Scrolls a background material horizontally as a target camera moves, for a parallax effect.
 * Awake caches the shared material, zeroes its x offset and sets the static scroll flag, which
 * covers every instance. While the flag is set, Update turns the camera's x movement since the
 * last frame into a texture shift.
 */
using System;
using UnityEngine;

[Serializable]
public class BgPlane : MonoBehaviour
{
	public float scrollSpeed;
	[NonSerialized]
	public static bool scroll;
	public Transform targetCam;
	public float lastPosition;
	private Material bgMaterial;
	public Transform thisTransform;
	public float currentDisplacement;

	public virtual void Awake()
	{
		this.bgMaterial = ((MeshRenderer)this.GetComponent(typeof(MeshRenderer))).sharedMaterial;
		Vector2 mainTextureOffset = this.bgMaterial.mainTextureOffset;
		mainTextureOffset.x = 0f;
		this.bgMaterial.mainTextureOffset = mainTextureOffset;
		scroll = true;
		this.thisTransform = this.transform;
	}

	public virtual void Update()
	{
		if (scroll)
		{
			this.currentDisplacement = this.targetCam.position.x - this.lastPosition;
			Vector2 mainTextureOffset = this.bgMaterial.mainTextureOffset;
			// Each world unit of camera travel moves the texture by -0.005, so a 10-unit move
			// shifts it by -0.05.
			mainTextureOffset.x += this.currentDisplacement * -0.005f;
			this.bgMaterial.mainTextureOffset = mainTextureOffset;
			if (this.bgMaterial.mainTextureOffset.x >= 1.0f)
			{
				Vector2 wrappedOffset = this.bgMaterial.mainTextureOffset;
				wrappedOffset.x -= 1.0f;
				this.bgMaterial.mainTextureOffset = wrappedOffset;
			}
			this.lastPosition = this.targetCam.position.x;
		}
	}

	public virtual void Main()
	{
	}
}
