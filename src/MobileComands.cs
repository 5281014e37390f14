/*
 * A component with no behaviour beyond its empty Main method.
 */
using System;
using UnityEngine;

[Serializable]
public class MobileComands : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
