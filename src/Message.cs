/*
 * Holds one queued on-screen message: its text and the frame value given to MessageGUI.ShowText.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class Message
{
    public string queueText;

    public int queueFrame;
}
