/*
 * Tracks streaks of collected coins. Any change in the coins gained since the combo began, or
 * GameManager's newCoins or newDiamond flag, starts or extends a combo. A combo ends when nothing
 * new arrives within comboLifeTime. ComboData holds coin thresholds per tier, and Update raises
 * currentCombo as thresholds are met, shows the tier on the sprite, and pays a multiplied bonus
 * when the combo expires.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboData
{
	public int coinsForCombo;
	public string comboName;
	public int comboMultilpy;

	public virtual bool ComboIsReached(int coins)
	{
		return coins >= this.coinsForCombo;
	}
}

[Serializable]
public class ComboManager : MonoBehaviour
{
	public ComboData[] combos;
	public GameObject comboGameObject;
	public tk2dTextMesh comboText;
	public float comboLifeTime;
	public int currentComboCoins;
	public tk2dAnimatedSprite comboSprites;
	public ParticleSystem fadeParticles;
	private int currentCombo;
	private float comboStartTime;
	private bool comboStarted;
	private int comboStartedAtCoins;

	public virtual void Awake()
	{
		this.comboStarted = false;
		this.currentCombo = 0;
		this.comboGameObject.SetActive(false);
	}

	public virtual void Update()
	{
		if (this.comboStarted)
		{
			if (Time.time - this.comboStartTime >= this.comboLifeTime)
			{
				// currentCombo has moved on to the next tier unless the last one was reached.
				if (this.currentComboCoins < this.combos[this.currentCombo].coinsForCombo)
				{
					this.currentCombo--;
				}
				// Only tiers above index 1 pay out; for example, 12 combo coins at multiplier 3
				// add 36 coins.
				if (this.currentCombo > 1)
				{
					GameManager.GetCoin(this.currentComboCoins * this.combos[this.currentCombo].comboMultilpy);
					MessageGUI.ShowText(this.combos[this.currentCombo].comboName + " Combo Coins x" + this.combos[this.currentCombo].comboMultilpy + "!!", this.combos[this.currentCombo].comboMultilpy);
				}
				this.comboStarted = false;
				this.currentCombo = 0;
				this.comboSprites.Play();
				this.comboSprites.SetFrame(this.currentCombo);
				this.comboSprites.Pause();
				this.comboText.text = "x00";
				this.comboText.Commit();
				this.comboGameObject.SetActive(false);
				this.fadeParticles.Emit(30);
			}
			if (this.currentComboCoins >= this.combos[this.currentCombo].coinsForCombo)
			{
				this.comboSprites.Play();
				this.comboSprites.SetFrame(this.currentCombo);
				this.comboSprites.Pause();
				// The index stops at the last tier, so it stays inside combos.
				if (this.currentCombo < this.combos.Length - 1)
				{
					this.currentCombo++;
				}
			}
		}
		// currentComboCoins holds the coins gained since the combo began, so a mismatch means new
		// coins arrived; each such frame restarts the lifetime timer.
		if (this.currentComboCoins != GameManager.coins - this.comboStartedAtCoins || GameManager.newCoins || GameManager.newDiamond)
		{
			this.comboStartTime = Time.time;
			if (!this.comboStarted)
			{
				this.currentCombo = 0;
				this.comboSprites.Play();
				this.comboSprites.SetFrame(0);
				this.comboSprites.Pause();
				this.comboStartedAtCoins = GameManager.coins;
				this.comboStarted = true;
				this.comboGameObject.SetActive(true);
			}
			this.currentComboCoins = GameManager.coins - this.comboStartedAtCoins;
			this.comboText.text = "x" + this.currentComboCoins;
			this.comboText.Commit();
			this.comboGameObject.animation.PlayQueued("ComboAnimation", QueueMode.PlayNow);
		}
	}

	public virtual void Main()
	{
	}
}
