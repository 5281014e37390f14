/*
 * Routes a touch by button type: Play starts TitleScreen's LoadLevel coroutine, Score loads
 * ScoreScreen, and Store opens a store page.
 */
using System;
using UnityEngine;

[Serializable]
public class TittleButtons : MonoBehaviour
{
	public TitleScreen titleScript;
	public ButtonType type;
	private bool canClick;

	public TittleButtons()
	{
		this.canClick = true;
	}

	public virtual void OnMouseTouch()
	{
		if (this.type == ButtonType.Play)
		{
			// canClick turns false after the first Play touch, so later touches start no second
			// load.
			if (this.canClick)
			{
				this.titleScript.StartCoroutine_Auto(this.titleScript.LoadLevel());
				this.canClick = false;
			}
		}
		else if (this.type == ButtonType.Score)
		{
			Application.LoadLevel("ScoreScreen");
		}
		else if (this.type == ButtonType.Store)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}
	}

	public virtual void Main()
	{
	}
}
