/*
 * Shows short animated text messages, one at a time. Any code can call the static ShowText, which
 * only stores the request and raises playText. Update shows the request when the "Text" animation
 * is idle. While it is playing, Update stores the request as a Message in messageHistory. Stored
 * messages are taken from the front of the queue and sent back through ShowText when the animation
 * is idle.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class MessageGUI : MonoBehaviour
{
    [NonSerialized]
    public static bool playText;

    [NonSerialized]
    public static string text;

    [NonSerialized]
    public static int frame;

    public tk2dTextMesh animatedText;

    public tk2dAnimatedSprite sprites;

    public Animation thisAnimation;

    public Array messageHistory;

    public bool hasQueueMessages;

    public Message queuedMessage;

    public virtual void Awake()
    {
        playText = false;
        thisAnimation = animation;
        messageHistory = new Array();
        text = string.Empty;
        frame = 0;
    }

    /// <summary>
    /// The animation state decides the path. When idle, a request is shown at once. When busy, it
    /// is stored for later.
    /// </summary>
    public virtual void Update() {
        if (!thisAnimation.IsPlaying("Text"))
        {
            if (playText)
            {
                animatedText.text = text;
                animatedText.Commit();
                thisAnimation.animation.PlayQueued("Text", QueueMode.PlayNow);
                playText = false;
            }
            if (hasQueueMessages)
            {
                // Taking a message only raises playText again, so it is shown on a later frame
                // when the animation is idle.
                Message queueToShow = (Message)messageHistory.Shift();
                if (messageHistory.length <= 0)
                    hasQueueMessages = false;
                Debug.Log(messageHistory.length + " messages in queue");
                ShowText(queueToShow.queueText, queueToShow.queueFrame);
            }
        }
        else
        {
            if (playText)
            {
                queuedMessage = new Message();
                queuedMessage.queueText = text;
                queuedMessage.queueFrame = frame;
                messageHistory.Add(queuedMessage);
                hasQueueMessages = true;
                playText = false;
            }
        }
    }

    /// <summary>
    /// The fields are static, so several calls in the same frame overwrite each other. Only the
    /// last text reaches Update.
    /// </summary>
    public static void ShowText(string texts, int frames)
    {
        playText = true;
        text = texts;
        frame = frames;
    }

    public virtual void Main()
    {
    }
}
