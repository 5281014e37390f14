/*
 * Asks the level piece manager for more pieces on every trigger entry.
 */
using UnityEngine;

[System.Serializable]
public class SpawnFirstPiece : MonoBehaviour {
	public LevelPieceManager manager;

	public virtual void OnTriggerEnter ()  {
		manager.AddPieces();
	}
	
	public virtual void Main ()  {}
}
