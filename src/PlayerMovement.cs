/*
 * Runs the player. Each Update reads two mobile buttons: holding button 1 climbs, releasing it
 * falls, and pressing button 0 dashes. It then builds a move vector with a negative x speed and a
 * clamped vertical force, keeps the height within limits and moves the CharacterController. Speed
 * state lives in static fields that other classes read or set. The bird and phoenix forms each run
 * a 0.1 s InvokeRepeating tick: BirdCheck refills powerSpeed and PhoenixCheck drains phoenixTimer.
 * TransformToBird and TransformToPhoenix switch which tick runs. A negative powerSpeed ends the
 * game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerMovement : MonoBehaviour {
	public bool canTransformInPhoenix = false;
	
	[System.NonSerialized]
	public static float powerSpeed;
	[System.NonSerialized]
	public static bool isPhoenix;
	[System.NonSerialized]
	public static bool isDashing;
	[System.NonSerialized]
	public static float phoenixTimer;
	
	[System.NonSerialized]
	public static bool canMove = false;
	
	[System.NonSerialized]
	public static bool gotFruit;
	
	public float movementSpeed;
	public float playerAcceleration;
	public int maxExtraSpeed;
	public GameManager manager;
	
	public int messageEachUnits;
	
	
	[System.NonSerialized]
	public static float playerHeight;
	[System.NonSerialized]
	public static float playerSpeed;
	[System.NonSerialized]
	public static float playerDistance;
	[System.NonSerialized]
	public static bool touchedEnemy;
	
	public float maxHeight;
	public float minHeight;
	
	public CharacterController controller;
	
	public PlayerRecord recordManager;
	public SpeedBar speedBar;
	
	public ParticleSystem partyParticles;
	public ParticleSystem fireParticles;
	public ParticleSystem phoenixFireParticles;
	public ParticleSystem fruitParticles;
	public ParticleSystem hitParticles;
	public ParticleSystem lightParticles;
	
	public AudioClip fruitSound;
	
	public GameObject birdGameObject;
	public GameObject phoenixGameObject;
	public GameObject tutorialObject;
	
	public float dashForce;
	public float dashDecayRate;
	public float phoenixTime;
	
	[System.NonSerialized]
	public static float hardnessLevel;
	
	public float dashCost;
	private float dashSpeed;
	
	

	public Vector3 moveDirection = new Vector3();
	
	private bool sendPhoenixMessage;
	private bool firstClick = true;
	private float finalJumpForce;
	private int currentJump;
	private bool isJumping;
	private object currentCoinsForPhoenix;
	
	private bool firstTimeGroundCheck = true;
	
	private GameObject activeGameObject;
	
	private int nextDistanceMessageAt;
	
	private bool beginBird;
	

	public virtual void OnDrawGizmos ()  {
		Gizmos.DrawSphere(new Vector3(transform.position.x,maxHeight,transform.position.z), 1);
		Gizmos.DrawSphere(new Vector3(transform.position.x,minHeight,transform.position.z), 1);
		Gizmos.DrawLine(new Vector3(-100,maxHeight,transform.position.z), new Vector3(100,maxHeight,transform.position.z));
		Gizmos.DrawLine(new Vector3(-100,minHeight,transform.position.z), new Vector3(100,minHeight,transform.position.z));
	}
	
	public virtual void Awake ()  {
		// With beginBird set, the first TransformToBird call skips its light burst.
		beginBird = true;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		thisTransform = (Transform)GetComponent(typeof(Transform));	
		
		powerSpeed = 0;
		
		TransformToBird();

		canMove =  true;
		isDashing = false;
				
		// This comes after TransformToBird, which sets powerSpeed to zero, so the run starts with
		// half the extra speed: maxExtraSpeed 10 gives 5.
		powerSpeed = maxExtraSpeed * 0.5f;

		
		// activeGameObject is only assigned by TransformToBird above, so this call must come after
		// it.
		activeGameObject.animation.Play("sleep");
		touchedEnemy = false;
		
		hardnessLevel = 0;
		
		if(canTransformInPhoenix){
			sendPhoenixMessage = true;
		}else {
			sendPhoenixMessage = false;
		}
		
		nextDistanceMessageAt = messageEachUnits;
		
	}

	
	public virtual void OnEnable ()  {
		
		tutorialObject.SetActive(false);
	}
	
	private int targetHeightSpeed;
	public float currentFlyForce;
	public float flyAcceleration;
	public float flyForce;
	public float gravity;
	public float maxFlyForce;
	public float minFlyForce;
	public Transform thisTransform;
	
	public virtual void Update ()  {
		
		
		if(MobileInputManager.buttonState[1] == MobileButonState.Down || MobileInputManager.buttonState[1] == MobileButonState.Hold){
			targetHeightSpeed = 1;						
		}else {
			targetHeightSpeed = -1;		
		}
		
		
		//TAP TO DASH
		if(MobileInputManager.buttonState[0] == MobileButonState.Down && !isPhoenix && !(powerSpeed < dashCost) ){
		
			// SEND MESSSAGE TO TRANSFORM INTO PHOENIX
			if(canTransformInPhoenix){
				// Phoenix starts only when powerSpeed has reached maxExtraSpeed.
				if( ! (powerSpeed < maxExtraSpeed)){
					StartCoroutine(TransformToPhoenix());
				}
				sendPhoenixMessage = true;
			}
			
			
			activeGameObject.animation.PlayQueued("dash",QueueMode.PlayNow);
			// After the dash clip ends, the jump clip plays.
			activeGameObject.animation.PlayQueued("jump",QueueMode.CompleteOthers);
			dashSpeed = dashForce;
			
			isDashing = true;
			fireParticles.Play();
			
			// StartCoroutine runs TransformToPhoenix up to its first yield at once, so on a dash
			// that triggers the change isPhoenix is already true here and that dash costs nothing.
			if(!isPhoenix){
				powerSpeed -= dashCost;			
			}
				
		}
		
		//CHECK DASHING DECAY (IN TIME)
		if(isDashing && !(dashSpeed <= 0) ){
			// Dash speed drops linearly: dashForce 20 and dashDecayRate 40 end the dash after 0.5
			// s.
			dashSpeed -= dashDecayRate * Time.deltaTime;
			
			if(!(dashSpeed > 0)){
				isDashing = false;
				dashSpeed = 0;
				fireParticles.Stop();
			}
			
			
		}
		
		
		//TO JUMP
		if(controller.isGrounded){					
			
			currentFlyForce = 0;
			if( !activeGameObject.animation["run"].enabled ){
				activeGameObject.animation.Play("run");
			}
			
		}else if(!isDashing){
				
					//ANIMATIONS
			
			if(targetHeightSpeed > 0){	//JUMP	
				// A falling force is set to zero first, so pressing the button stops a fall at
				// once. After that, each frame adds flyForce/flyAcceleration*dt: 2/4*0.02 gives
				// 0.01.
				if (!(currentFlyForce < 0)){
					currentFlyForce += targetHeightSpeed * (flyForce/flyAcceleration * Time.smoothDeltaTime);
				}else {
					currentFlyForce = 0;
				}
				
				if( !activeGameObject.animation["jump"].enabled ){
					activeGameObject.animation.Play("jump");
				}
			}else { 						//FALL
				
				// targetHeightSpeed is -1 here, so each frame takes away
				// gravity/flyAcceleration*dt.
				currentFlyForce += targetHeightSpeed * (gravity / flyAcceleration* Time.smoothDeltaTime);
			}
			
			//LIMIT FLY SPEED
			
			if(!(currentFlyForce <= maxFlyForce)){
				currentFlyForce = maxFlyForce;
			}
			if(!(currentFlyForce >= minFlyForce)){
				currentFlyForce = minFlyForce;
			}
				
				
		}else {
			// No vertical force is applied while dashing in the air.
			currentFlyForce =0;
		}
		
		moveDirection.y = currentFlyForce;
		// x is a per-frame step that is always negative, so the player runs toward falling x. For
		// example, (5+5+0+1)*-1*0.02 gives -0.22. y is the fly force with no time scaling.
		moveDirection.x = (movementSpeed + powerSpeed + dashSpeed + hardnessLevel) * -1 * Time.smoothDeltaTime;
		playerSpeed = moveDirection.x;
		
		//ROTATE	
		activeGameObject.transform.rotation = Quaternion.EulerAngles((moveDirection.y * -1.5f) , -89.7f, 0);	
		
		
		//CONTROL PLAYER MAXIN MAX HEIGHTS
		if(!(thisTransform.position.y > minHeight)){
			Vector3 lowestPosition =  thisTransform.position;
			lowestPosition.y = minHeight;
			thisTransform.position = lowestPosition;
			moveDirection.y = 0.1f;		
			currentFlyForce =0;
		}
		
		if(!(thisTransform.position.y < maxHeight)){
			Vector3 highestPosition =  thisTransform.position;
			highestPosition.y = maxHeight;
			thisTransform.position = highestPosition;
			moveDirection.y = -0.1f;
			currentFlyForce =0;
		}
		
		//CONTROL PLAYER TOP TO DOWN RAY COLLISION
		if( (controller.collisionFlags & CollisionFlags.Above) != 0    ){
				moveDirection.y = 0.1f;
				currentFlyForce =0 ;
			Vector3 loweredPosition = thisTransform.position;
			loweredPosition.y = thisTransform.position.y - 0.2f;
			thisTransform.position = loweredPosition;
		}
		
		
		//CHECK FOR DEATH FROM OBSTACLES ON TIME
		if(!(powerSpeed >= 0)){	
			manager.GameOver();
			canMove = false;
			controller.enabled = false;
			PlayerMovement movementScript = (PlayerMovement)gameObject.GetComponent("PlayerMovement");
			movementScript.enabled = false;
		}
		
		
		
		//PARTICLES COLLISION FX
		if(touchedEnemy){
			hitParticles.Emit(10);
			touchedEnemy = false;
		}
		
		
		
		//MOVE PLAYER	
		if(canMove){
			// Once canMove is cleared at game over, the controller is no longer moved.
			controller.Move(moveDirection);	
		}
		
		
			
		playerHeight = thisTransform.position.y;
		playerDistance = thisTransform.position.x;
		
		
		//CHECK DIFFICULTY
		if(!(hardnessLevel > 15) ){
			hardnessLevel += Time.smoothDeltaTime * 0.05f;
		}
		
		// playerDistance is negative along the run. With messageEachUnits 100, passing x = -100
		// shows "100 metters!" and the next message comes at -200.
		if(!(playerDistance >= nextDistanceMessageAt*-1)){
			MessageGUI.ShowText(nextDistanceMessageAt + " metters!", 0);
			nextDistanceMessageAt += messageEachUnits;
		}

		
	}
	
	public virtual void OnControllerColliderHit (ControllerColliderHit hit)  {
		if(isDashing){
			
			if(hit.gameObject.tag == "Destructible"){
				hit.gameObject.BroadcastMessage("DestroyObject");
			}
			// Each hit during a dash cuts dash speed by 20 percent.
			dashSpeed *= 0.8f;
		}
			
	}
	
	public virtual void PhoenixCheck ()  {
		// Runs every 0.1 s, so phoenixTimer counts down in seconds.
		phoenixTimer -= 0.1f;
	
		if(phoenixTimer < 0){
			TransformToBird();
			powerSpeed = 0;
		}else {
			
			SpeedBar.barValue = phoenixTimer;
		
			// The phoenix runs at 2.5 times maxExtraSpeed. The clamp keeps fruit top-ups from
			// pushing the timer past phoenixTime.
			powerSpeed = maxExtraSpeed * 2.5f;
			phoenixTimer = Mathf.Clamp(phoenixTimer, 0, phoenixTime);
			
			if(gotFruit) FruitFX();
		}
	}
	
	public virtual void BirdCheck ()  {
		// The refill only happens on the ground: playerAcceleration*0.1 every 0.1 s gives
		// playerAcceleration per second.
		if(controller.isGrounded && !(powerSpeed >= maxExtraSpeed)){
			powerSpeed	+= playerAcceleration * 0.1f;
		}
		 
			
		if(!(powerSpeed < maxExtraSpeed)){
			powerSpeed = maxExtraSpeed;
			// Shown once each time the bar fills. TransformToBird sets the flag again.
			if(sendPhoenixMessage){
				MessageGUI.ShowText("Phoenix is Ready!!!", 0);
				sendPhoenixMessage = false;
			}		
		}
		
		SpeedBar.barValue = powerSpeed;
		
		if(gotFruit) FruitFX();
	}
	
	
	public virtual void TurnOnParticles ()  {
		partyParticles.Emit(15);
	}
	
	public virtual IEnumerator TransformToPhoenix ()  {
		phoenixFireParticles.Play();
		lightParticles.Play();

		// SetMaxValue drops the fraction, so the bar's maximum is the integer part of phoenixTime.
		SpeedBar.SetMaxValue(phoenixTime);
	
		
		isPhoenix = true;	
		speedBar.RedBar(true);
		InvokeRepeating("PhoenixCheck",0,0.1f);
		CancelInvoke("BirdCheck");
		
		// WaitForSeconds counts scaled time, so at 0.2 timescale the slow-motion pause lasts about
		// 1.25 s of real time.
		Time.timeScale = 0.2f;
		
		yield return new WaitForSeconds(0.25f);
		
		Time.timeScale = 1;
		
		lightParticles.Stop();
		lightParticles.Emit(15);
		
		birdGameObject.SetActive(false);
		phoenixGameObject.SetActive(true);
		activeGameObject = phoenixGameObject;
				
		// TransformToBird has already set phoenixTimer to phoenixTime, so PhoenixCheck ticks
		// during the pause do not switch back. The timer is set full again here.
		phoenixTimer = phoenixTime;		
	}
	
	public virtual void TransformToBird ()  {
		
		if(!beginBird){
			lightParticles.Emit(10);
		}
		phoenixFireParticles.Stop();
		
		SpeedBar.SetMaxValue(maxExtraSpeed);
		
		phoenixTimer = phoenixTime;
		
		isPhoenix = false;
		powerSpeed = 0;
		
		speedBar.RedBar(false);
		
		// Starts the refill tick at once and stops the phoenix drain.
		InvokeRepeating("BirdCheck",0,0.1f);
		CancelInvoke("PhoenixCheck");
		
		
		
		birdGameObject.SetActive(true);
		activeGameObject = birdGameObject;
		
		phoenixGameObject.SetActive(false);
		
		activeGameObject.animation.PlayQueued("jump",QueueMode.PlayNow);
			
		sendPhoenixMessage = true;
		
		beginBird = false;
		
	}

	public virtual void FruitFX ()  {
		fruitParticles.Emit(1);
		gotFruit =false;		
		audio.PlayOneShot(fruitSound);
	}
	
	/// <summary>
	/// This is static, so it cannot reach instance effects. It sets gotFruit, and the next
	/// BirdCheck or PhoenixCheck tick plays FruitFX.
	/// </summary>
	public static void GetFruit (float fruitEnergyTime, float FruitEnergySpeed)  {
		if(isPhoenix){
			phoenixTimer += fruitEnergyTime;		
		}else {
			powerSpeed += FruitEnergySpeed;
		}
		
		
		
		gotFruit= true;
	}
	 
	/// <summary>
	/// Contact while in phoenix form or dashing only triggers hit particles. Otherwise powerSpeed
	/// becomes -1, which Update turns into game over.
	/// </summary>
	public static void TouchEnemy ()  {	
		if(isPhoenix || isDashing){
			touchedEnemy = true;
		}else {
			powerSpeed = -1;
		}
	}
	
	public virtual void Main ()  {}
}
