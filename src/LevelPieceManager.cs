/*
 * Builds an endless level by chaining pieces taken from a pool kept in name order. Each AddPieces
 * call places one piece at the end point of the previous piece. The new piece's "endPoint" child
 * then becomes the next anchor. The pick is limited to the first currentDificulty entries, and
 * that limit grows over time. After three diamonds, the reward piece is placed instead.
 * ReturnPieceToStack puts pieces back into the pool, and the name sort keeps the pool's index
 * order stable.
 */
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelPieceManager : MonoBehaviour
{
    public Transform homeEndPoint;

    public GameObject[] levelPieces;

    public GameObject currentLevelPiece;

    public Transform nextPieceEndPoint;

    public GameObject lastPiece;

    public GameObject rewardPiece;

    public int piecesPerDificulty;

    private int currentPiecesForDificulty;

    private int currentDificulty;

    public Array pieceArray;

    public virtual void Awake()
    {
        // The pool starts with every level piece, and the chain starts at homeEndPoint.
        pieceArray = new Array(levelPieces);
        nextPieceEndPoint = homeEndPoint;
        currentDificulty = 4;
    }

    public virtual void AddPieces()
    {
        // The limit grows once every piecesPerDificulty + 1 calls. With 3, the counter goes 1, 2,
        // 3, and the fourth call resets it and raises the limit. The limit stops growing once it
        // reaches the pool size.
        if (currentPiecesForDificulty < piecesPerDificulty)
            currentPiecesForDificulty += 1;
        else
        {
            currentPiecesForDificulty = 0;
            if (currentDificulty < pieceArray.length)
            {
                currentDificulty += 1;
                Debug.Log("max dificulty is now " + currentDificulty);
            }
        }
        if (GameManager.diamonds < 3)
        {
            // If the pool is empty, no piece is added and the anchor stays where it is.
            if (pieceArray.length > 0)
            {
                int randomPiece = 0;
                // When the limit is larger than the pool, any piece can be picked. Otherwise only
                // indices below the limit can be. For example, a limit of 4 with 10 pieces picks
                // from indices 0 to 3.
                if (currentDificulty > pieceArray.length)
                    randomPiece = UnityEngine.Random.Range(0, pieceArray.length);
                if (currentDificulty <= pieceArray.length)
                    randomPiece = UnityEngine.Random.Range(0, currentDificulty);
                this.lastPiece = (GameObject)pieceArray[randomPiece];
                // The piece is removed from the pool, so it cannot be placed again until it is
                // returned.
                pieceArray.RemoveAt(randomPiece);
                lastPiece.transform.position = nextPieceEndPoint.position;
                lastPiece.SetActive(true);
                nextPieceEndPoint = lastPiece.transform.FindChild("endPoint");
            }
        }
        else
        {
            // The reward piece is not taken from the pool. Placing it resets the diamond count, so
            // the next three diamonds place it again.
            lastPiece = rewardPiece;
            lastPiece.transform.position = nextPieceEndPoint.position;
            lastPiece.SetActive(true);
            nextPieceEndPoint = lastPiece.transform.FindChild("endPoint");
            GameManager.diamonds = 0;
        }
    }

    /// <summary>
    /// A piece can be put back at the front, or only deactivated when returnToArray is false. The
    /// sort then puts the pool back into name order, whatever order the pieces came back in.
    /// </summary>
    public virtual void ReturnPieceToStack(GameObject piece, bool returnToArray)
    {
        if (returnToArray)
            pieceArray.Unshift(piece);
        pieceArray.Sort((x, y) => CompareByName((GameObject)x, (GameObject)y));
        piece.SetActive(false);
        Debug.Log(pieceArray);
    }

    /// <summary>
    /// Turns the children on or off one at a time. It waits a frame whenever more than 1 ms of real
    /// time has passed, so the work is spread over several frames.
    /// </summary>
    public virtual IEnumerator SlowAwake(GameObject objectRoot, bool active)
    {
        float startTime = Time.realtimeSinceStartup;
        foreach (Transform child in objectRoot.transform)
        {
            child.gameObject.SetActiveRecursively(active);
            if (Time.realtimeSinceStartup > (startTime + 0.001f))
            {
                yield return null;
                startTime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// Uses string.CompareTo, a culture-sensitive comparison of the object names.
    /// </summary>
    private static int CompareByName(GameObject x, GameObject y)
    {
        return x.name.CompareTo(y.name);
    }

    public virtual void Main()
    {
    }
}
