/*
 * Fetches and submits scores over HTTP to a PHP endpoint and shows the fetched list in a window.
 * GetScores fills the parallel names and scores lists and then sets scriptEnabled, which OnGUI
 * needs before it draws anything. The window body is drawn by crLeaderboard.Table. SubmitScore
 * also sends coins and distance, and passes the reply text to SubmitOnlineScore.SetLeague. The
 * online flag picks the URL for both coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;

[System.Serializable]
public class crHighscores : MonoBehaviour
{
	public bool online = true;
	
	public string onlinePHPURL;
	public string localPHPURL;
	
	public int guiID;
	public Rect windowRect = new Rect(50, 50, 400, 400);
	
	[HideInInspector]
	public List<string> scores = new List<string>();
	[HideInInspector]
	public List<string> names = new List<string>();
	
	[HideInInspector]
	public bool scriptEnabled;
	Vector2  scrollPosition = Vector2.zero;
	
	public IEnumerator GetScores ()
	{
		string pathToPHP = !online ? localPHPURL : onlinePHPURL;
		
		// The query sends action=1 to list scores, and sends online as 1 or 0.
		WWW w = new WWW(pathToPHP+"?action=1&online="+(!online ? 0 : 1));
		yield return w;
		
		if (w.error != null)
		{
			Debug.Log("Something went wrong");
		}
		else
		{
            scriptEnabled = false;
			scores = new List<string>();
			names = new List<string>();
			
			// A reply such as "2:Ann=500:Bob=300" yields names Ann, Bob and scores 500, 300. The
			// first field is only checked for "0", which adds a single sample row instead.
			string[] rows = w.text.Split(new char[]{':'});
			if (rows[0] == "0")
			{
				Debug.Log("There were no scores in the table");
				names.Add("Sample Team");
				scores.Add("1000000");
                scriptEnabled = true;
				yield break;
			}
			
			for (int i = 1; i < rows.Length; i++)
			{
				// Each row must contain '='. Without it, cols[1] is out of range and the coroutine
				// stops with an exception.
				string[] cols = rows[i].Split(new char[]{'='});
				names.Add(cols[0]);
				scores.Add(cols[1]);
			}
            scriptEnabled = true;
		}

	}
	
	public IEnumerator  SubmitScore (string name, int score, int coins, float distance)
	{
		
		string pathToPHP = !online ? localPHPURL : onlinePHPURL;
		
		WWWForm form = new WWWForm();
		form.AddField("action", "0");
		form.AddField("online", !online ? 0 : 1);
		form.AddField("playername", name);
        form.AddField("score", score.ToString());
        form.AddField("coins", coins.ToString());
        form.AddField("distance", distance.ToString());

		WWW w = new WWW(pathToPHP,form);
		yield return w;
		
		if (w.error != null)
		{
            Debug.Log ("Something went wrong while submitting the score");
		}
		else
		{
            string log = string.Empty;
            log+=w.text;

            SubmitOnlineScore.SetLeague(log);
            Debug.Log(log);
			
		}
	}	
	
	public void OnGUI()
	{
        if(scriptEnabled)
           GUI.Window(guiID, windowRect, Leaderboard, "High Scores");
	}
	
	public void Leaderboard(int windowID)
	{
		scrollPosition = crLeaderboard.Table(windowRect, scrollPosition, names, scores);
	}
	
}
