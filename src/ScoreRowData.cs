/*
 * Fills one score-table row from a PlayerData entry, writing name, coins, distance and score to
 * four text meshes and calling Commit after each change to apply it.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreRowData : MonoBehaviour
{
	public tk2dTextMesh playerText;
	public tk2dTextMesh coinText;
	public tk2dTextMesh distanceText;
	public tk2dTextMesh scoreText;

	public virtual void SetText(PlayerData recordInfo)
	{
		this.playerText.text = recordInfo.name;
		this.playerText.Commit();
		this.coinText.text = recordInfo.coins.ToString();
		this.coinText.Commit();
		this.distanceText.text = recordInfo.distance.ToString();
		this.distanceText.Commit();
		this.scoreText.text = recordInfo.totalRecord.ToString();
		this.scoreText.Commit();
	}

	public virtual void Main()
	{
	}
}
