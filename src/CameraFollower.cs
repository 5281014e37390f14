/*
 * Moves the camera toward a point offset from the target each frame, but only once its own
 * animation has stopped and introBegin is set. The first such frame sets GameManager.canBegin and
 * shows the tutorial. The camera keeps its height and is pulled back in x as
 * PlayerMovement.hardnessLevel grows. ShowText shows a text object, plays its "Text" clip and
 * polls once a second through CheckTextAnimation until the clip ends, then hides it.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollower : MonoBehaviour {

	public Transform target;
	public float initialDistance;
	
	[System.NonSerialized]
	public static float distance;
	public Vector3 previousPosition;
	public Vector3 currentPosition;
	public float translateDistance;
	
	
	public float cameraSpeed;
	public Transform thisTransform;
	
	public GameObject tutorialObject;
	public GameObject animatedTextGameObject;
	public tk2dTextMesh animatedTextText;
	
	private Vector3 wantedPosition;
	
	private bool firstTimeStarted = true;
	public bool introBegin = false;
	
	public Vector3 offset = new Vector3 (-0.55f, 0.3f, 3);
	
	private float initialYOffset;	
	
	
	public virtual void Awake ()  {
		thisTransform = (Transform)GetComponent(typeof(Transform));
		distance = initialDistance;
		animatedTextGameObject.SetActive(false);
		initialYOffset = offset.y;
		firstTimeStarted = true;
	}
		
	public virtual void Update ()  {	
		//TRANSFORM THE CAMERA
		if(!animation.isPlaying && introBegin){
		
			// Runs on the first frame after the intro animation ends; the flag keeps it from
			// running again until Awake.
			if(firstTimeStarted){
				GameManager.canBegin = true;
				firstTimeStarted = false;
				print("game can begin" );
				tutorialObject.SetActive(true);
			}

			distance = initialDistance;
			// With distance 2 and the default offset, the goal is the target plus (-1.1, 0.6, 6).
			wantedPosition = target.position + offset * distance;
			
			wantedPosition.y = thisTransform.position.y;
			
			// CHECK PLAYER DISTANCE HARDNESS
			wantedPosition.x -=  PlayerMovement.hardnessLevel * 0.5f;

			
			
			// The camera moves a share of the remaining gap each frame, so it eases in: a gap of
			// 10, cameraSpeed 2 and a frame of 0.02 s give a step of 0.4.
			Vector3 travelDistance = wantedPosition - thisTransform.position;
			thisTransform.Translate(travelDistance * Time.smoothDeltaTime * cameraSpeed, Space.World);
		
		}
	}
	
	public virtual void ShowText (string text)  {
		animatedTextGameObject.SetActive(true);
		
		animatedTextText.text = text;
		animatedTextText.Commit();
		animatedTextGameObject.animation.PlayQueued("Text",QueueMode.PlayNow);
		
		// Polling starts at once, but the clip started above is already playing, so the first
		// check does not hide the text.
		InvokeRepeating("CheckTextAnimation",0,1);
	}
	
	public virtual void CheckTextAnimation ()  {
		if(!animatedTextGameObject.animation.isPlaying){
			CancelInvoke("CheckTextAnimation");
			animatedTextGameObject.SetActive(false);
		}
	}
	
	public virtual void Main ()  {}
}
