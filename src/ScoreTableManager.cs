/*
 * Builds the score table on load: it has scoreManager load the saved records into the static list,
 * then instantiates one row per entry, each placed rowOffset below the one before, starting at
 * this object's position.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreTableManager : MonoBehaviour
{
	public PlayerRecord scoreManager;
	public ScoreRowData scoreText;
	public float rowOffset;

	public virtual void Awake()
	{
		this.scoreManager.LoadRecords();
		Vector3 rowPosition = this.transform.position;
		print(PlayerRecord.highScores.length);
		foreach (PlayerData recordInfo in PlayerRecord.highScores)
		{
			ScoreRowData scoreRowData = (ScoreRowData)UnityEngine.Object.Instantiate(this.scoreText, rowPosition, this.transform.rotation);
			scoreRowData.SetText(recordInfo);
			rowPosition.y -= this.rowOffset;
		}
	}

	public virtual void Main()
	{
	}
}
