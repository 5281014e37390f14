/*
 * Turns touches and mouse presses into OnMouseTouch messages on whatever this camera's ray hits.
 * With tapOnRelease off, it sends the message every frame the first touch or mouse button is down.
 * With it on, it saves the position each frame and sends one message after release, at the last
 * saved point.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraMouseDownMovile : MonoBehaviour
{
	private RaycastHit hit;
	public bool tapOnRelease;
	private Vector3 savedPosition;
	private bool queuedTouch;
	private Ray ray;

	public virtual void Awake()
	{
		this.queuedTouch = false;
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			if (!this.tapOnRelease)
			{
				this.ray = this.camera.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(this.ray, out this.hit))
				{
					this.hit.transform.gameObject.SendMessage("OnMouseTouch");
				}
			}
			else
			{
				this.savedPosition = Input.GetTouch(0).position;
				this.queuedTouch = true;
			}
		}
		else if (this.queuedTouch && !Input.GetMouseButton(0))
		{
			this.ray = this.camera.ScreenPointToRay(this.savedPosition);
			if (Physics.Raycast(this.ray, out this.hit))
			{
				this.hit.transform.gameObject.SendMessage("OnMouseTouch");
			}
			this.queuedTouch = false;
		}
		if (Input.GetMouseButton(0))
		{
			if (!this.tapOnRelease)
			{
				this.ray = this.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(this.ray, out this.hit))
				{
					this.hit.transform.gameObject.SendMessage("OnMouseTouch");
				}
			}
			else
			{
				this.savedPosition = Input.mousePosition;
				this.queuedTouch = true;
			}
		}
		else if (this.queuedTouch)
		{
			this.ray = this.camera.ScreenPointToRay(this.savedPosition);
			if (Physics.Raycast(this.ray, out this.hit))
			{
				this.hit.transform.gameObject.SendMessage("OnMouseTouch");
			}
			this.queuedTouch = false;
		}
	}

	public virtual void Main()
	{
	}
}
