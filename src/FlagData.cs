using UnityScript.Lang;
using System;
using UnityEngine;

/// <summary>
/// Drives a distance-record flag. SetFlag places the flag along the x axis and names it. The first
/// time the player's collider enters its trigger, the flag emits light and shows a record message.
/// It also moves the player up one place in PlayerRecord and swaps the sleeping bird model for the
/// awake one.
/// </summary>
[Serializable]
public class FlagData : MonoBehaviour
{
    public CameraFollower gameCamera;

    public ParticleSystem lightParticles;

    public GameObject awakeBird;

    public GameObject sleepBird;

    public string flagName;

    /// <summary>
    /// Every flag starts with the sleeping bird showing and the awake bird hidden.
    /// </summary>
    public virtual void Awake()
    {
        gameCamera = (CameraFollower)GameObject.FindWithTag("MainCamera").GetComponent("CameraFollower");
        awakeBird.SetActive(false);
        sleepBird.SetActive(true);
    }

    public virtual void SetFlag(float distance, string name)
    {
        // Only x changes, so the flag keeps the height and depth it has in the scene.
        Vector3 position = transform.position;
        position.x = distance;
        transform.position = position;
        flagName = name;
    }

    /// <summary>
    /// Only colliders tagged Player count. Each entry lowers PlayerRecord.currentPlace by one and
    /// sets changePlace, so that other code can react to the new place.
    /// </summary>
    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            lightParticles.Emit(15);
            MessageGUI.ShowText("New Distance Record!!", 0);
            PlayerRecord.currentPlace--;
            PlayerRecord.changePlace = true;
            awakeBird.SetActive(true);
            sleepBird.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
