/*
 * Shows the badge texture from leagues, indexed by the saved maxLeague value, which defaults to 6.
 */
using System;
using UnityEngine;

[Serializable]
public class MaxLeague : MonoBehaviour
{
	public Renderer badgeMesh;
	public Texture[] leagues;
	public int maxLeague;

	public virtual void Awake()
	{
		this.maxLeague = PlayerPrefs.GetInt("maxLeague", 6);
		this.badgeMesh.renderer.material.mainTexture = this.leagues[this.maxLeague];
	}

	public virtual void Main()
	{
	}
}
