/*
 * Declares an empty MonoBehaviour with a Main method that does nothing.
 */
using UnityEngine;

[System.Serializable]
public class test : MonoBehaviour {
	public virtual void Main ()  {}
}
