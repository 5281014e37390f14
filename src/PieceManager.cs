/*
 * Recycles a level piece. Each LateUpdate checks whether the piece's renderer is off screen and
 * the player's x is below the piece's end point; player x falls as the run goes on. If both hold,
 * the piece's root object goes back to LevelPieceManager. When a piece becomes visible, it asks
 * the manager for more pieces once, with canAddPiece as the guard.
 */
using UnityEngine;

[System.Serializable]
public class PieceManager : MonoBehaviour {
	
	public Transform thisEndPoint;
	public bool canAddPiece = true;
	public bool isLevelPiece = true;
	public GameObject pickUpRoot;
	public Component[] pickups;
	
	
	private LevelPieceManager manager;
	private bool initialized = false;
	
	public bool searchCoins = false;
	

	public virtual void Awake ()  {
		initialized = false;
		manager = (LevelPieceManager)GameObject.Find("PieceManager").GetComponent("LevelPieceManager");
		Invoke("Initialize",0.2f);
		
	}

	public virtual void LateUpdate ()  {
		if (!renderer.isVisible){
			if(PlayerMovement.playerDistance < thisEndPoint.position.x){
				if(manager) {
					manager.ReturnPieceToStack(transform.root.gameObject, isLevelPiece);
				}
				canAddPiece = true;
			}
		}
	}
	
	public virtual void OnEnable ()  {
		// The first OnEnable after Awake only sets the flag, so end point and pickup handling run
		// only when the piece is re-enabled later.
		if(initialized){
			manager.nextPieceEndPoint = thisEndPoint;
			// Turns back on every direct child of pickUpRoot, so pickups collected on the last
			// pass show again.
			foreach(Transform pickUp in pickUpRoot.transform){
				pickUp.gameObject.SetActive(true);
			}
		}else{
			initialized = true;
		}
	}
	
	
	public virtual void OnBecameVisible ()  {
		if(canAddPiece && manager ){
			manager.AddPieces();
			canAddPiece = false;
		}
	}
	
	public virtual void Initialize ()  {
		initialized = true;
	}
	
	public virtual void Main ()  {}
}
