/*
 * Same fetch, submit and window flow as crHighscores, with default endpoint URLs and a submit that
 * posts only name and score. It also owns the static Table routine that both windows draw with;
 * callers store the scroll position it returns between frames.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;

[System.Serializable]
public class crLeaderboard : MonoBehaviour
{
	public bool online = true;
	public string onlinePHPURL = "http://www.leaderboard.example/leaderboard.php";
	public string localPHPURL = "localhost/leaderboard.php";
	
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
			
			string[] rows = w.text.Split(new char[]{':'});
			if (rows[0] == "0")
			{
				Debug.Log("There were no scores in the table");
				names.Add("Sample Team");
				scores.Add("100000");
                scriptEnabled = true;
				yield break;
			}
			
			for (int i = 1; i < rows.Length; i++)
			{
				string[] cols = rows[i].Split(new char[]{'='});
				names.Add(cols[0]);
				scores.Add(cols[1]);
			}
            scriptEnabled = true;
		}

	}
	
	public IEnumerator SubmitScore(string name, int score)
	{
		
		string pathToPHP = !online ? localPHPURL : onlinePHPURL;
		
		WWWForm form = new WWWForm();
		form.AddField("action", "0");
		form.AddField("online", !online ? 0 : 1);
		form.AddField("playername", name);
		form.AddField("score", score.ToString());
		
		WWW w = new WWW(pathToPHP,form);
		yield return w;
		
		if (w.error != null)
		{
			Debug.Log ("Something went wrong while submitting the score");
		}
		else
		{
			Debug.Log("Results from SubmitScore\n"+w.text);
		}
	}

	
	public void OnGUI()
	{
        if(scriptEnabled)
           GUI.Window(guiID, windowRect, Leaderboard, "Leaderboard");
	}
	
	public void Leaderboard(int windowID)
	{
		scrollPosition = Table(windowRect, scrollPosition, names, scores);
	}

	// The names and scores in two columns of a scroll view; crHighscores' window draws the same.
	public static Vector2 Table(Rect windowRect, Vector2 scrollPosition, List<string> names, List<string> scores)
	{
		// Both start null; in C#, concatenating onto null yields just the appended text, so the
		// loop needs no special first case.
		string columnNames = null;
		string columnScore = null;
		
		// Each row gets 16 pixels, so three scores make a content area 48 pixels tall.
		float height = scores.Count*16;
		// The visible area is inset 10 pixels at the sides and 30 at the top, and the content is
		// 20 pixels narrower than that area.
		scrollPosition = GUI.BeginScrollView(new Rect(10, 30, windowRect.width-20, windowRect.height-40), scrollPosition, new Rect(0, 0, windowRect.width-40, height));
		
		// The loop runs over scores.Count but indexes names, so names must be at least as long;
		// GetScores adds to both in pairs.
		for (int i = 0; i < scores.Count; i++)
		{
			columnNames += names[i]+"\n";
			columnScore += scores[i]+"\n";
		}
		// Removes the trailing newline. With no scores the loop never runs and both columns stay
		// null.
		if (scores.Count > 0)
		{
			columnNames = columnNames.Remove(columnNames.Length-1);
			columnScore = columnScore.Remove(columnScore.Length-1);
		}
		
		GUI.Label(new Rect(0, 0, windowRect.width*0.45f, height), columnNames);
		// The score column starts at half the window width, leaving a 5 percent gap after the 45
		// percent name column.
		GUI.Label(new Rect(windowRect.width*0.5f, 0, windowRect.width*0.45f, height), columnScore);
		
		GUI.EndScrollView();
		return scrollPosition;
	}
}
