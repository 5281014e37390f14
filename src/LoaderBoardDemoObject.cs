/*
 * The same test panel as the high-score one, but driven against crLeaderboard: the name and random
 * score go to its two-argument SubmitScore, View fetches and shows its table, and Back hides it
 * again. The panel and its Back button sit 220 pixels lower, so they don't overlap the high-score
 * panel.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

[System.Serializable]
public class LoaderBoardDemoObject : MonoBehaviour 
{
	public crLeaderboard Leaderboard;
	public string PlayerName = "Player 1";

	int minScore = 500;
	int score;
	float submitDelay;

	
	Rect demoArea = new Rect(20, 220, 200, 165);
	bool showGUI=true;
	
	public virtual void  Start()
	{
		GenerateRandomScore();
		
	}
	
	public virtual void  GenerateRandomScore()
	{
		score=Random.Range(minScore, 900000);
	}
	
	public virtual void  OnGUI()
	{
		if(!showGUI)
		{
			if(GUI.Button (new Rect(10, 220, 50, 30), "Back"))
			{
                Leaderboard.scriptEnabled=false;
				showGUI=true;
			}
		}
		else
		{
		// Stays false until submitDelay passes, so another submit is blocked for 3 seconds.
		GUI.enabled=Time.time>submitDelay;
		
		GUI.Box (demoArea, "Leader boards demo");
		GUI.BeginGroup(demoArea);
		
		GUI.Label(new Rect(10, 40, 80, 25), "Player");
		GUI.Label(new Rect(10, 75, 80, 25), "Score");
		
		PlayerName=GUI.TextField(new Rect(100, 40, 80, 25), PlayerName);
		GUI.Label(new Rect(100, 75, 80, 25), score.ToString());
		
		
		if(GUI.Button(new Rect(10, 110, 80, 35), "Submit"))
		{
            Leaderboard.StartCoroutine(Leaderboard.SubmitScore(PlayerName, score));
			submitDelay=Time.time+3;
			GenerateRandomScore();
			
		}
		
		if(GUI.Button(new Rect(100, 110, 80, 35), "View"))
		{
            Leaderboard.StartCoroutine(Leaderboard.GetScores());
			showGUI=false;
		}
		
		GUI.EndGroup();
		}
	}
}
