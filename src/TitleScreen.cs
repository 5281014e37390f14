/*
 * Runs the title screen. Awake fixes the frame rate at 30 and blinks the tap-to-begin object every
 * half second. The first Fire1 press plays the menu animation once. LoadLevel is a coroutine that
 * plays the closing animation and loads GameScene asynchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TitleScreen : MonoBehaviour
{
	public GameObject loadObject;
	public GameObject menuObject;
	private bool isLoading;
	private bool menuIsShowing;
	public GameObject tapToBeginObject;
	private bool tapEnabled;
	public AsyncOperation async;

	public virtual void Awake()
	{
		// Keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 30;
		this.InvokeRepeating("BlinkObject", 0.0f, 0.5f);
		this.menuIsShowing = false;
	}

	public virtual void Update()
	{
		if (Input.GetAxisRaw("Fire1") != 0 && !this.menuIsShowing)
		{
			this.menuObject.animation.Play();
			this.menuIsShowing = true;
		}
	}

	public virtual IEnumerator LoadLevel()
	{
		if (!this.isLoading)
		{
			this.loadObject.animation.PlayQueued("close", QueueMode.PlayNow);
			this.loadObject.animation.PlayQueued("idle", QueueMode.CompleteOthers);
			this.async = Application.LoadLevelAsync("GameScene");
			// Yielding the AsyncOperation suspends the coroutine until the scene has finished
			// loading.
			yield return this.async;
			Debug.Log("Loading complete");
			this.isLoading = true;
		}
	}

	public virtual void BlinkObject()
	{
		if (this.tapEnabled)
		{
			this.tapEnabled = false;
		}
		else
		{
			this.tapEnabled = true;
		}
		this.tapToBeginObject.SetActive(this.tapEnabled);
	}

	public virtual void Main()
	{
	}
}
