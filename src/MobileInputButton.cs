using System;
using UnityEngine;

[Serializable]
public class MobileInputButton : MonoBehaviour
{
	public MobileInputManager manager;
	public MobileButonState buttonState;

	private bool pressed;

	/// <summary>
	/// Only latches the press; Update turns it into Down, Hold and Released on later frames.
	/// </summary>
	public virtual void OnMouseTouch()
	{
		this.pressed = true;
	}

	/// <summary>
	/// Advances one step per frame: Up to Down to Hold while pressed, Down or Hold to Released on
	/// lift, then Released to Up or straight to Down.
	/// </summary>
	public virtual void Update()
	{
		if (this.buttonState == MobileButonState.Up)
		{
			if (this.pressed)
			{
				this.buttonState = MobileButonState.Down;
			}
		}
		else if (this.buttonState == MobileButonState.Down)
		{
			if (this.pressed)
			{
				this.buttonState = MobileButonState.Hold;
			}
			else
			{
				this.buttonState = MobileButonState.Released;
			}
		}
		else if (this.buttonState == MobileButonState.Hold)
		{
			if (!this.pressed)
			{
				this.buttonState = MobileButonState.Released;
			}
		}
		else if (this.buttonState == MobileButonState.Released)
		{
			if (this.pressed)
			{
				this.buttonState = MobileButonState.Down;
			}
			else
			{
				this.buttonState = MobileButonState.Up;
			}
		}
		// The latch clears only when no finger is on screen, so a press lasts until every touch
		// ends.
		if (Input.touches.Length == 0)
		{
			this.pressed = false;
		}
	}

	public virtual void Main()
	{
	}
}
