/*
 * On touch, shows the optional loading object, then loads the named scene synchronously.
 */
using System;
using UnityEngine;

[Serializable]
public class GoToSceneClick : MonoBehaviour
{
	public string scene;
	public GameObject loadText;

	public virtual void OnMouseTouch()
	{
		if (this.loadText)
		{
			this.loadText.SetActive(true);
		}
		Application.LoadLevel(this.scene);
	}

	public virtual void Main()
	{
	}
}
