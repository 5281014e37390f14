/*
 * On touch, asks the assigned RecordScreen to submit the score.
 */
using System;
using UnityEngine;

[Serializable]
public class GoToScoreScreen : MonoBehaviour
{
	public RecordScreen recordManager;

	public virtual void OnMouseTouch()
	{
		this.recordManager.SubmitScore();
	}

	public virtual void Main()
	{
	}
}
