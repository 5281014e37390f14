/*
 * Each frame, copies every MobileInputButton's state into a static array so other code can read
 * buttons by index, and records the touch count.
 */
using System;
using UnityEngine;

[Serializable]
public class MobileInputManager : MonoBehaviour
{
	public MobileInputButton[] mobileButtons;
	[NonSerialized]
	public static MobileButonState[] buttonState;
	public int touches;

	public virtual void Start()
	{
		buttonState = new MobileButonState[this.mobileButtons.Length];
	}

	public virtual void Update()
	{
		int index = 0;
		foreach (MobileInputButton button in this.mobileButtons)
		{
			buttonState[index] = button.buttonState;
			index++;
		}
		this.touches = Input.touchCount;
	}

	public virtual void Main()
	{
	}
}
