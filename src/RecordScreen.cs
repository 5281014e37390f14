/*
 * Builds the end-of-run record screen. Awake turns the player's x into a positive distance rounded
 * to one decimal, adds GameManager.coins for the total, and fills the three labels. OnGUI draws an
 * always-focused, invisible text area of up to 12 characters, and Update copies its text into
 * nameText. CheckSessions runs every second and picks the share button sprites from the Facebook
 * and Twitter login state. The static distance, coins and totalScore are read by
 * RecordScreenShareButton.
 */
using UnityEngine;

[System.Serializable]
public class RecordScreen : MonoBehaviour {

	[System.NonSerialized]
	public static string recordName;
	private int screenH;
	public GUIStyle invisibleGUI;
	public TextMesh nameText;
	
	
	[System.NonSerialized]
	public static float distance;
	[System.NonSerialized]
	public static int coins;
	[System.NonSerialized]
	public static int totalScore;
	
	public tk2dTextMesh distanceText;
	public tk2dTextMesh coinText;
	public tk2dTextMesh totalScoreText;
	
	public bool canSubmitScore = true;
	
	private Transform player;
	
	public PlayerRecord recordManager;
	public cameraMouseDownMovile guiCameraScript;
	
	public crHighscores scoreTable;
	
	public tk2dSprite fbSpriteButton;
	public tk2dSprite twSpriteButton;

	public bool isfbSessionValid;
	public bool istwSessionValid;
	

	public virtual void Awake ()  {
		screenH = 	Screen.height;
		player = (Transform)GameObject.Find("Player").GetComponent(typeof(Transform));
		// An x of -123.46 gives 1234.6, which rounds to 1235 and becomes 123.5.
		distance =  Mathf.Round(player.transform.position.x  * -1 * 10)/10;
		coins = GameManager.coins;
		
		distanceText.text = distance + " Mts.";
		distanceText.Commit();
		
		coinText.text = "x " + coins;
		coinText.Commit();
		
		// The int cast drops the fraction: 7 coins plus 123.5 gives 130.
		totalScore = (int)(coins + distance);
		totalScoreText.text = totalScore + " Points";
		totalScoreText.Commit();
		
		canSubmitScore= true;
		
		nameText.text = "XmasPhoenix";
		recordName = "XmasPhoenix";
		
		guiCameraScript.tapOnRelease = true;

	InvokeRepeating("CheckSessions",0,1);
		
	}
	
	public virtual void CheckSessions ()  {
		isfbSessionValid = FacebookAndroid.isSessionValid();
		istwSessionValid = TwitterAndroid.isLoggedIn();
		
		if(isfbSessionValid){
			fbSpriteButton.spriteId = 0;
			fbSpriteButton.Build();
		}else{
			fbSpriteButton.spriteId =7 ;
			fbSpriteButton.Build();
		}
		
		if(istwSessionValid){
			twSpriteButton.spriteId = 2;
			twSpriteButton.Build();
		}else{
			twSpriteButton.spriteId = 6;
			twSpriteButton.Build();
		}
	}
	
	
	public virtual void OnEnable ()  {
		
	}
	
	public virtual void OnGUI ()  {
		
	GUI.SetNextControlName("Record");
	// Size and position are fractions of the screen, and input stops at 12 characters.
	recordName = GUI.TextArea(new Rect(0,screenH * 0.13f ,Screen.width * 0.6f,screenH * 0.17f) , recordName,12,invisibleGUI);
	GUI.FocusControl("Record");
	}
	
	
	public virtual void Update ()  {
		nameText.text = recordName;
	}
	
	public virtual void SubmitScore ()  {
		
		if(canSubmitScore){
			// Distance goes back as a negative value. The flag allows one save before the score
			// scene loads.
			recordManager.SetRecord(recordName, distance*-1, coins, totalScore);
			canSubmitScore = false;
			Application.LoadLevel("ScoreScreen");
		}
		
		
	}
	
	public virtual void Main ()  {}
}
