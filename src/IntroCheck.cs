/*
 * Plays the opening intro. The first Fire1 input plays the "open" animation. Once that ends, the
 * camera's intro animation starts, the camera follower is told the intro has begun, the GUI is
 * switched on, and this object is destroyed one second later.
 */
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IntroCheck : MonoBehaviour
{
    public GameObject gameCamera;

    public bool introHasBegun;

    public CameraFollower cameraScript;

    public GameObject guiObject;

    public virtual void Update() {
        if ((Input.GetAxis("Fire1") != 0) && !introHasBegun)
        {
            animation.Play("open");
            introHasBegun = true;
        }
        // This block runs only after the open animation has stopped.
        if (introHasBegun && !animation.isPlaying)
        {
            gameCamera.animation.Play("cameraIntro");
            cameraScript.introBegin = true;
            guiObject.SetActiveRecursively(true);
            this.StartCoroutine(LateDestroy());
        }
    }

    public virtual IEnumerator LateDestroy() {
        yield return new WaitForSeconds(1);
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
