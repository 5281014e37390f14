/*
 * On touch, if the device is online and no rank has been asked for yet, works out the score the
 * same way as RecordScreen and starts scoreTable's SubmitScore coroutine. The rank comes back
 * through the static SetLeague, which stores the string and raises changeTexture. The next Update
 * picks a league badge for the rank, sets the place text, shows the share buttons and stores the
 * league in the static league field.
 */
using UnityEngine;

[System.Serializable]
public class SubmitOnlineScore : MonoBehaviour {

	public crHighscores scoreTable;
	
	public string recordName;
	public int totalScore;
	public int coins;
	public float distance;
	
	public int[] leagues;
	
	public Texture[] badges;
	
	public Texture baseTexture;
	
	public Renderer badgeMesh;
	
	public ParticleSystem lightParticles;
	
	public bool canCheckScore = true;
	
	[System.NonSerialized]
	public static string result;
	[System.NonSerialized]
	public static bool changeTexture = false;
	[System.NonSerialized]
	public static int league ;
	
	public GameObject shareButtons;
	public tk2dTextMesh rankText;
	

	public virtual void Awake ()  {
		badgeMesh.material.mainTexture = baseTexture;
		result = string.Empty;
		changeTexture = false;
		canCheckScore = true;
		// Stays at 5 until a rank arrives.
		league = 5;
	}
	
	public virtual void OnMouseTouch ()  {
		
		if(Application.internetReachability == NetworkReachability.NotReachable){
			rankText.text = result + "No Internet \n Connection";
			rankText.Commit();
		}else{
			
			if(canCheckScore){		
			canCheckScore = false;
			
			Transform player = (Transform)GameObject.Find("Player").GetComponent(typeof(Transform));
			distance =  Mathf.Round(player.transform.position.x  * -1 * 10)/10;
			coins = GameManager.coins;
			totalScore = (int)(coins + distance);
			
			recordName = RecordScreen.recordName;
			
			scoreTable.StartCoroutine(scoreTable.SubmitScore(recordName, totalScore, coins, distance));
			
			rankText.text = result + "Submitting \n Score";
			rankText.Commit();
		
		}
		}
		
	}
	

	
	public virtual void Update ()  {
		if(changeTexture){
			
			// result must be a decimal integer string, because int.Parse throws otherwise.
			int currentResult =  int.Parse(result);
			
			// Uses the first threshold the rank fits under: with leagues {1,10,50}, rank 7 gives
			// index 1. If none fits, the badge and league stay the same, but the share buttons
			// still appear.
			for(int i = 0;  i < leagues.Length; i ++){
				if(currentResult <= leagues[i]){
					badgeMesh.material.mainTexture = badges[i];
					
					// A lower index is a better league. The default of 6 lets the first result be
					// stored, and after that only improvements are saved.
					int maxLeague = PlayerPrefs.GetInt("maxLeague", 6);					
					if(maxLeague > i) PlayerPrefs.SetInt("maxLeague",i);
					
					if(currentResult == 1){
						rankText.text = result + "st place";
						rankText.Commit();
					}
					if(currentResult == 2){
						rankText.text = result + "nd place";
						rankText.Commit();
					}
					if(currentResult == 3){
						rankText.text = result + "rd place";
						rankText.Commit();
					}
					if(currentResult > 3){
						rankText.text = result + "th place";
						rankText.Commit();
					}
				
					// Replaces the place text when the rank is above 200.
					if(currentResult >200){
						rankText.text = "Not Enought Score";
						rankText.Commit();
					}
					
					
					league = i;
					break;
				}
			}
						
			shareButtons.SetActive(true);
			lightParticles.Emit(30);
			changeTexture = false;
			// Blocks any further submissions after a rank is shown.
			canCheckScore = false;
		}
		
	}
	
	public static void SetLeague (string rank)  {
		result = rank;
		changeTexture = true;
	}
	
	public virtual void Main ()  {}
}
