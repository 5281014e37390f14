/*
 * On a mouse-down or an OnMouseTouch message, hides this screen object and shows the online score
 * object.
 */
using UnityEngine;

[System.Serializable]
public class RecordScreenButton : MonoBehaviour {
	public RecordScreen recordScreen;
	public GameObject thisScreen;
	public GameObject onlineScoreObject;
	
	public virtual void OnMouseDown ()  {

		thisScreen.gameObject.SetActive(false);
		onlineScoreObject.SetActive(true);
	}
	
	
	public virtual void OnMouseTouch ()  {
		thisScreen.gameObject.SetActive(false);
		onlineScoreObject.SetActive(true);
	}
	
	
	
	public virtual void Main ()  {}
}
