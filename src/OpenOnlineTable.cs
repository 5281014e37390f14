/*
 * Opens the online score table in the browser when touched.
 */
using System;
using UnityEngine;

[Serializable]
public class OpenOnlineTable : MonoBehaviour
{
	public virtual void OnMouseTouch()
	{
		Application.OpenURL("http://scoreboard.example/PhoenixRun/scores.php");
	}

	public virtual void Main()
	{
	}
}
