// Stand-ins for 2D Toolkit's text mesh and sprites: each shows what it would draw as a line
// on the screen when it is committed, or when the sprite or frame it is set to changes.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit() { Engine.Print(name + ": " + text); }
}

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	int built = -1;

	public void Build()
	{
		if (spriteId != built)
			Engine.Print(name + ": sprite " + spriteId);
		built = spriteId;
	}
}

public class tk2dAnimatedSprite : MonoBehaviour
{
	public bool playing;
	public int frame = -1;

	public void Play() { playing = true; }
	public void Pause() { playing = false; }

	public void SetFrame(int frame)
	{
		if (frame != this.frame)
			Engine.Print(name + ": frame " + frame);
		this.frame = frame;
	}
}
