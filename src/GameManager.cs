/*
 * Holds the run's shared game state in static fields and turns changes to it into UI, sound and
 * particle effects. Pickups call the static GetCoin and GetDiamond methods. These only update the
 * counts and raise the newCoins and newDiamond flags. FixedUpdate then consumes those flags on the
 * next physics step. Awake resets the counts, loads the records, and polls StartGame until input
 * begins the run. FixedUpdate also keeps playerDistance up to date, and the spawners use it as
 * their screen depth.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
    private bool gameStarted;

    [NonSerialized]
    public static bool canBegin;

    public tk2dTextMesh coinText;

    public GameObject recordScreen;

    public GameObject guiScreen;

    public GameObject mobileButtons;

    public ParticleSystem coinParticles;

    public ParticleSystem sparkParticles;

    private int lastCoins = 0;

    public AudioClip coinSound;

    public AudioClip diamondSound;

    public LevelPieceManager pieceManager;

    public SpeedBar speedBar;

    [NonSerialized]
    public static float playerDistance;

    public Transform gameCamera;

    [NonSerialized]
    public static int coins;

    [NonSerialized]
    public static bool newCoins;

    [NonSerialized]
    public static bool newDiamond;

    [NonSerialized]
    public static float gameTime;

    [NonSerialized]
    public static int diamonds;

    private float startTime;

    private AudioSource thisAudio;

    private int minutes;

    private int seconds;

    private int fraction;

    private string textTime;

    public Transform playerTransform;

    public PlayerMovement player;

    public float phoenixTime;

    public int coinsForPhoenix;

    public PlayerRecord recordManager;

    /// <summary>
    /// Runs the setup steps in order: it resets the counters, loads the records and places the
    /// record flags. It then starts polling StartGame every 0.1 seconds.
    /// </summary>
    public virtual void Awake()
    {
        Application.targetFrameRate = 60;
        coins = 0;
        thisAudio = (AudioSource)GetComponent(typeof(AudioSource));
        startTime = Time.time;
        canBegin = false;
        recordManager.LoadRecords();
        recordManager.SetFlags();
        SpeedBar.SetMaxValue(player.maxExtraSpeed);
        diamonds = 0;
        InvokeRepeating("StartGame", 0, 0.1f);
    }

    /// <summary>
    /// The run starts only when Fire1 is held and canBegin is true. Awake sets canBegin to false,
    /// so input is ignored until it is set true. Once the player is enabled, the polling stops.
    /// </summary>
    public virtual void StartGame()
    {
        if ((Input.GetAxis("Fire1") != 0) && canBegin)
        {
            ((PlayerMovement)playerTransform.GetComponent(typeof(PlayerMovement))).enabled = true;
            print("beginGame");
            CancelInvoke("StartGame");
        }
    }

    public virtual void FixedUpdate() {
        if (newCoins)
        {
            // The coin sound plays only when the source is silent, so picking up many coins
            // quickly does not stack the sound.
            if (!thisAudio.isPlaying)
                thisAudio.PlayOneShot(coinSound);
            coinText.text = "x " + coins;
            coinText.Commit();
            newCoins = false;
            // One particle is emitted per coin gained since the last step. For example, going from
            // lastCoins 10 to 13 coins emits 3.
            coinParticles.Emit(coins - lastCoins);
        }
        // lastCoins is updated whether or not newCoins was set. Coins from a diamond alone are
        // taken into it without per-coin particles, and the diamond branch emits a fixed 15
        // instead.
        lastCoins = coins;
        if (newDiamond)
        {
            thisAudio.PlayOneShot(diamondSound);
            coinText.text = "x " + coins;
            coinText.Commit();
            newDiamond = false;
            coinParticles.Emit(15);
        }
        // The distance is the camera's z minus the player's z.
        playerDistance = gameCamera.position.z - playerTransform.position.z;
    }

    /// <summary>
    /// Splits seconds into minutes, whole seconds and hundredths. For example, 75.25 gives
    /// "01:15:25".
    /// </summary>
    public virtual string FormatTime(float time)
    {
        minutes = (int)(time / 60);
        seconds = (int)(time % 60);
        fraction = (int)((time * 100) % 100);
        textTime = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
        return textTime;
    }

    /// <summary>
    /// Stops the background scroll and swaps the in-game GUI for the record screen. It then moves
    /// the main camera to a closer, offset view.
    /// </summary>
    public virtual void GameOver()
    {
        BgPlane.scroll = false;
        recordScreen.SetActive(true);
        guiScreen.SetActive(false);
        mobileButtons.SetActive(false);
        CameraFollower cam = (CameraFollower)GameObject.Find("Main Camera").GetComponent("CameraFollower");
        cam.initialDistance = 6;
        cam.offset = new Vector3(-0.4f, 0.3f, 3);
    }

    /// <summary>
    /// Each coin of value also adds 0.001 to PlayerMovement.powerSpeed. A value of 5 adds 0.005.
    /// </summary>
    public static void GetCoin(int coinValue)
    {
        coins += coinValue;
        newCoins = true;
        PlayerMovement.powerSpeed += (coinValue * 0.001f);
    }

    /// <summary>
    /// Diamonds add to both the coins and the diamond count. LevelPieceManager reads the diamond
    /// count to decide when to place the reward piece.
    /// </summary>
    public static void GetDiamond(int coinValue)
    {
        coins += coinValue;
        newDiamond = true;
        GameManager.diamonds++;
    }

    public virtual void Main()
    {
    }
}
