/*
 * Keeps the high-score list in a static array shared by all instances and persists it through
 * PlayerData slots in PlayerPrefs. SetRecord adds an entry, sorts by score, saves every entry to
 * slots from 0 upward, and stores a count capped at 19. LoadRecords reads back that many slots.
 * When placeSprite is set, the place sprite is refreshed every 0.1 s whenever another script sets
 * changePlace.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerRecord : MonoBehaviour
{
	public tk2dAnimatedSprite placeSprite;
	public FlagData flagObject;
	public int maxRecords;
	public int totalRecords;
	[NonSerialized]
	public static UnityScript.Lang.Array highScores = new UnityScript.Lang.Array();
	[NonSerialized]
	public static int currentPlace;
	[NonSerialized]
	public static bool changePlace;

	public virtual void Awake()
	{
		if (this.placeSprite)
		{
			this.CheckPlace();
			this.InvokeRepeating("CheckPlace", 0.0f, 0.1f);
			changePlace = false;
			this.RefreshPlaceSprite();
		}
	}

	public virtual void CheckPlace()
	{
		if (changePlace)
		{
			this.RefreshPlaceSprite();
		}
	}

	public virtual void RefreshPlaceSprite()
	{
		this.placeSprite.Play();
		this.placeSprite.SetFrame(currentPlace);
		this.placeSprite.Pause();
		changePlace = false;
	}

	public virtual void SetFlags()
	{
		if (this.totalRecords >= 1)
		{
			foreach (PlayerData playerData in highScores)
			{
				FlagData flagData = (FlagData)UnityEngine.Object.Instantiate(this.flagObject, this.transform.position, this.transform.rotation);
				flagData.SetFlag(playerData.distance, playerData.name);
			}
		}
	}

	public virtual void SetRecord(string newName, float newDistance, int newCoins, int newScore)
	{
		PlayerData playerData = new PlayerData();
		playerData.name = newName;
		playerData.distance = newDistance;
		playerData.coins = newCoins;
		playerData.totalRecord = newScore;
		highScores.Add(playerData);
		// CompareScore compares y against x, so the sort is descending: scores 50 and 80 end up as
		// 80, then 50.
		highScores.Sort((x, y) => (int)this.CompareScore((PlayerData)x, (PlayerData)y));
		int savedCount = 0;
		foreach (PlayerData record in highScores)
		{
			record.Print();
			record.SaveData(savedCount);
			savedCount++;
		}
		if (savedCount > 19)
		{
			savedCount = 19;
		}
		PlayerPrefs.SetInt("totalRecords", savedCount);
	}

	public virtual void LoadRecords()
	{
		this.totalRecords = PlayerPrefs.GetInt("totalRecords", 0);
		// currentPlace takes the stored count before the count is capped at 19.
		currentPlace = this.totalRecords;
		highScores.Clear();
		if (this.totalRecords > 19)
		{
			this.totalRecords = 19;
		}
		for (int i = 0; i < this.totalRecords; i++)
		{
			// Slots above maxRecords are skipped, so at most maxRecords + 1 entries are loaded.
			if (i <= this.maxRecords)
			{
				PlayerData playerData = new PlayerData();
				playerData.LoadData(i);
				highScores.Add(playerData);
			}
		}
	}

	public virtual float CompareScore(PlayerData x, PlayerData y)
	{
		return y.totalRecord.CompareTo(x.totalRecord);
	}

	public virtual void Main()
	{
	}
}
