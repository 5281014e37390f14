/*
 * Ties a pooled enemy to the scene's EnemyManager. Awake finds the manager by object name, and
 * each time this object is disabled it pushes itself back into the manager's pool.
 */
using UnityScript.Lang;
using System;
using UnityEngine;

[Serializable]
public class EnemyManagerObject : MonoBehaviour
{
    public EnemyManager manager;

    public virtual void Awake()=>
        manager = (EnemyManager)GameObject.Find("EnemyManager").GetComponent("EnemyManager");

    public virtual void OnDisable()=>
        manager.ReturnToArray(gameObject);
    public virtual void Main()
    {
    }
}
