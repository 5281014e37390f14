/*
 * Steps a shared material's texture offset to play a sprite strip. Start zeroes the x offset and
 * schedules UpdateSharedMaterial every animationSpeed seconds. Each call moves x forward by
 * 0.0625.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleSpriteAnimator : MonoBehaviour
{
	public float animationSpeed;
	public Material materialToAnimate;
	private float uvSize;

	public virtual void Start()
	{
		this.materialToAnimate = this.renderer.sharedMaterial;
		Vector2 mainTextureOffset = this.materialToAnimate.mainTextureOffset;
		mainTextureOffset.x = 0f;
		this.materialToAnimate.mainTextureOffset = mainTextureOffset;
		this.InvokeRepeating("UpdateSharedMaterial", 0.0f, this.animationSpeed);
		this.uvSize = 0.0625f;
	}

	public virtual void UpdateSharedMaterial()
	{
		Vector2 mainTextureOffset = this.materialToAnimate.mainTextureOffset;
		mainTextureOffset.x += this.uvSize;
		this.materialToAnimate.mainTextureOffset = mainTextureOffset;
		// The offset wraps only once it goes past 1, so 1.0625 becomes 0.0625, while exactly 1.0
		// stays unchanged.
		if (this.materialToAnimate.mainTextureOffset.x > 1.0f)
		{
			Vector2 wrappedOffset = this.materialToAnimate.mainTextureOffset;
			wrappedOffset.x -= 1.0f;
			this.materialToAnimate.mainTextureOffset = wrappedOffset;
		}
	}

	public virtual void Main()
	{
	}
}
