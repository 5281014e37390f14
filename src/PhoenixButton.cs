/*
 * On an OnMouseTouch message, starts TransformToPhoenix on the player's component. The coroutine
 * runs on the player, not on this button.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class PhoenixButton : MonoBehaviour
{
    public PlayerMovement player;

    public virtual void OnMouseTouch()=>
        player.StartCoroutine(player.TransformToPhoenix());

    public virtual void Main()
    {
    }
}
