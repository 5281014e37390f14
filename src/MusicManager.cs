/*
 * Holds references to two music sources and a mix value as serialized fields. It has no behaviour
 * of its own.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour
{
    public AudioSource normalMusic;

    public AudioSource flyingMusic;

    public float audioMix;

    public virtual void Main()
    {
    }
}
