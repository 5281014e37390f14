/*
 * Lets the score screen be dragged vertically with the primary button and turns short presses into
 * clicks. The first held frame records the start points, and later frames move the object by the
 * vertical drag. A drag beyond 0.2 units cancels the click. On release, a surviving click casts a
 * ray from the last pointer position and sends OnMouseUp to the hit collider.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreCameraScroll : MonoBehaviour
{
	public Vector3 screenStartPosition;
	public Vector3 screenCurrentPosition;
	public Vector3 startPosition;
	public float movementScale;
	public Vector3 offset;
	public bool canClick;
	public bool sendClick;
	public bool firstClick;

	public ScoreCameraScroll()
	{
		this.movementScale = 150f;
		this.canClick = true;
		this.sendClick = true;
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Update()
	{
		if (Input.GetAxisRaw("Fire1") != 0)
		{
			if (!this.firstClick)
			{
				this.screenStartPosition = Input.mousePosition;
				this.screenCurrentPosition = Input.mousePosition;
				this.offset = Vector3.zero;
				this.startPosition = this.transform.position;
				this.firstClick = true;
			}
			else
			{
				this.screenCurrentPosition = Input.mousePosition;
				// The drag is divided by movementScale pixels per world unit, so with 150 a 300-pixel
				// drag moves 2 units.
				this.offset.y = (this.screenStartPosition.y - this.screenCurrentPosition.y) / this.movementScale;
				Vector3 position = this.transform.position;
				position.y = this.startPosition.y + this.offset.y;
				this.transform.position = position;
			}
			if (this.offset.x > 0.2f || this.offset.y > 0.2f || this.offset.x < -0.2f || this.offset.y < -0.2f)
			{
				this.sendClick = false;
			}
			else
			{
				this.sendClick = true;
			}
		}
		else
		{
			this.firstClick = false;
			this.canClick = true;
			if (this.sendClick)
			{
				RaycastHit raycastHit;
				// screenCurrentPosition is the last pointer position seen while the button was
				// held.
				Ray ray = Camera.main.ScreenPointToRay(this.screenCurrentPosition);
				if (Physics.Raycast(ray, out raycastHit))
				{
					raycastHit.collider.BroadcastMessage("OnMouseUp");
				}
				this.sendClick = false;
			}
		}
		// The y limits are applied every frame, whether held or released, so dragging cannot carry
		// the view past them.
		if (this.transform.position.y >= 0.7f)
		{
			Vector3 topPosition = this.transform.position;
			topPosition.y = 0.7f;
			this.transform.position = topPosition;
		}
		if (this.transform.position.y <= -7.6f)
		{
			Vector3 bottomPosition = this.transform.position;
			bottomPosition.y = -7.7f;
			this.transform.position = bottomPosition;
		}
	}

	public virtual void Main()
	{
	}
}
