/*
 * Holds one high-score entry and stores it in PlayerPrefs under keys prefixed by a slot index,
 * such as 3-name and 3-coins.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData
{
	public string name;
	public float distance;
	public int coins;
	public float totalRecord;

	public virtual void Print()
	{
		Debug.Log("player-" + this.name + " distance-" + this.distance + " coins-" + this.coins + " Score-" + this.totalRecord);
	}

	/// <summary>
	/// An entry only round-trips if SaveData and LoadData are given the same index.
	/// </summary>
	public virtual void SaveData(int index)
	{
		PlayerPrefs.SetString(index.ToString() + "-name", this.name);
		PlayerPrefs.SetFloat(index.ToString() + "-distance", this.distance);
		PlayerPrefs.SetInt(index.ToString() + "-coins", this.coins);
		PlayerPrefs.SetFloat(index.ToString() + "-totalRecord", this.totalRecord);
	}

	public virtual void LoadData(int index)
	{
		// Each field's current value is the fallback, so a missing key leaves that field
		// unchanged.
		this.name = PlayerPrefs.GetString(index.ToString() + "-name", this.name);
		this.distance = PlayerPrefs.GetFloat(index.ToString() + "-distance", this.distance);
		this.coins = PlayerPrefs.GetInt(index.ToString() + "-coins", this.coins);
		this.totalRecord = PlayerPrefs.GetFloat(index.ToString() + "-totalRecord", this.totalRecord);
	}
}
