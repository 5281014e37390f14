/*
 * Handles what happens when something enters a pickup's trigger, based on its typeOfPickup.
 * Because OnTriggerEnter returns IEnumerator, Unity runs it as a coroutine. This lets the fruit
 * and diamond cases wait one frame before hiding. Coins and diamonds pay out through GameManager's
 * static methods. Fruit goes to PlayerMovement.GetFruit. Enemies check the player's dash or
 * phoenix state.
 */
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Pickups : MonoBehaviour
{
    public int coins = 1;

    public int fruitSpeed = 1;

    public float fruitTime = 1;

    public PickUpType typeOfPickup;

    public EnemyManager enemyManager;

    public GameObject rootObject;

    public Animation rootAnim;

    public IEnumerator OnTriggerEnter(Collider col)
    {
        switch (typeOfPickup)
        {
            // A coin pays out and hides at once. No tag is checked, so any collider entering the
            // trigger collects it.
            case PickUpType.Coin:
                {
                    GameManager.GetCoin(coins);
                    gameObject.SetActive(false);
                }
                break;
            case PickUpType.Fruit:
                {
                    // The fruit grants its timed speed boost, then hides one frame later.
                    PlayerMovement.GetFruit(fruitTime, fruitSpeed);
                    yield return null;
                    gameObject.SetActive(false);
                }
                break;
            case PickUpType.Enemy:
                {
                    if (col.gameObject.tag == "Player")
                    {
                        // A dashing or phoenix player gets the coin value and starts the root's
                        // "die" animation. TouchEnemy is still called for any player contact.
                        if (PlayerMovement.isDashing || PlayerMovement.isPhoenix)
                        {
                            if (rootObject != null)
                            {
                                GameManager.GetCoin(coins);
                                rootObject.animation.Play("die");
                            }
                        }
                        PlayerMovement.TouchEnemy();
                    }
                }
                break;
            case PickUpType.Diamond:
                {
                    // The diamond value goes to both coins and the diamond count, and the pickup
                    // hides one frame later.
                    GameManager.GetDiamond(coins);
                    yield return null;
                    gameObject.SetActive(false);
                }
                break;
        }
    }

    public virtual void Main()
    {
    }
}
