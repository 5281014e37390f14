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
		ButtonType buttonType = this.type;
		if (buttonType == ButtonType.Play)
		{
			// canClick allows only one load to start.
			if (this.canClick)
			{
				this.titleScript.StartCoroutine_Auto(this.titleScript.LoadLevel());
				this.canClick = false;
			}
		}
		else if (buttonType == ButtonType.Score)
		{
			Application.LoadLevel("ScoreScreen");
		}
		else if (buttonType == ButtonType.Store)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}
	}

	public virtual void Main()
	{
	}
}
