/*
 * Moves a 2D snowboarder in two modes, switched through Rigidbody2D.isKinematic. While kinematic
 * (boarding, grinding or sitting), each Update raycasts a little ahead of the board and places the
 * transform directly on the surface. While dynamic (jumping, flipping or falling), physics moves
 * the body, and MovePlayer only probes below for a landing height. GetPlayerSpeed blends boost,
 * hill and landing momentum into customPlayerSpeed. Jumps are applied on the next fixed step
 * through a coroutine, and Landing chooses boarding, grinding or a crash from the landing angle.
 * Per-character tuning is read live from CharacterManager, and ground and state data are shared
 * with the Player singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Result of one downward raycast. When found is false, the other fields keep their defaults.
/// height is the hit distance minus how far above the probe point the ray started, so a negative
/// value means the surface is above that point.
/// </summary>
[System.Serializable]
public struct TerrainInfo
{
	public bool found;
	public Vector2 position;
	public Vector2 normal;
	/// <summary>
	/// Surface tangent, computed as the normal crossed with world forward. A flat normal (0,1)
	/// gives (1,0), pointing right along the slope.
	/// </summary>
	public Vector2 direction;
	public float angle;
	public float height;
	public GameObject obj;
}

[RequireComponent (typeof (Rigidbody2D))]
public class MovementSnowboard : MonoBehaviour
{
	/// <summary>
	/// activeBoost and passiveBoost are fractions passed to player.speedLimit.Lerp in
	/// UpdateBoostValues. Passive sets the floor boost.min from the current level out of
	/// boostLevelsTotal, and active sets the ceiling boost.max from the trick-based level.
	/// </summary>
	[Header ("Boosts")]
	public int boostLevelsTotal = 12;
	public float boostLerpSpeed = 10;
	public float boostIncreaseLerp = 100;
	public float boostDecreaseLerp = 5;
	public MinMaxFloat activeBoost = new MinMaxFloat (0.4f, 1);
	public MinMaxFloat passiveBoost = new MinMaxFloat (0, 0.4f);

	/// <summary>
	/// boostSpeed rises toward boost.max while boostTimer is positive and falls back to boost.min
	/// afterwards. GetPlayerSpeed pulls customPlayerSpeed up to it whenever the player is slower.
	/// </summary>
	[HideInInspector]
	public float boostSpeed;
	
	/// <summary>
	/// UpdateBoostValues clamps this to the range 0 to boostLevelsTotal.
	/// </summary>
	public int currentBoostLevel;
	
	// change boostTime in the StatsProfile inspector instead
	MinMaxFloat boost = new MinMaxFloat ();
	/// <summary>
	/// Lerped by the level that UpdateBoostValues returns, to set how long boostTimer stays
	/// positive after a boost.
	/// </summary>
	public MinMaxFloat boostTime { 
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.boostTime; }
	}
	
	/// <summary>
	/// Added to the active fraction before it is lerped, so it shifts boost.max for the current
	/// character.
	/// </summary>
	public float boostOffset {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.boostOffset; }
	}
	[HideInInspector]
	public float boostScale;
	
	/// <summary>
	/// Counts down in GetPlayerSpeed each Update. IncreaseBoostLevel and entering ice set it.
	/// </summary>
	[HideInInspector]
	public float boostTimer;
	float boostLerp;

	[Header ("Speed")]
	public float iceSpeed = 1.4f;
	/// <summary>
	/// Lerped by player.speedScale to give the rate at which speed eases toward zero while sitting
	/// or resetting.
	/// </summary>
	public MinRangeFloat lerpSpeedSitting = new MinRangeFloat (true, 4, -2);
	float lerpSpeedBoarding {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.accelerationSpeed; }
	}
	/// <summary>
	/// Multiplies hillMomentum to form the slope part of the target speed.
	/// </summary>
	float hillMomentumFactor {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.hillMomentumFactor; }
	}
	
	/// <summary>
	/// Running speed passed to MovePlayer each frame. Landing and Crash overwrite it directly.
	/// </summary>
	[HideInInspector]
	public float customPlayerSpeed;	
	
	/// <summary>
	/// Lets the ice reward fire only on the frame the player enters an ice surface.
	/// </summary>
	bool previouslyOnIce;
	/// <summary>
	/// Set to the landing speed in Landing. GetPlayerSpeed uses it once as a floor on the target
	/// speed, then clears it.
	/// </summary>
	float fallMomentum;
	/// <summary>
	/// Updated only on slopes strictly between 0 and 90 degrees, so it keeps its last value on
	/// other surfaces.
	/// </summary>
	float hillMomentum;
	
	/// <summary>
	/// Blocks TouchDown. PreventJumping sets it, and it is cleared by that coroutine or by a
	/// release in Touching while grounded and not sitting.
	/// </summary>
	[HideInInspector]
	public bool preventJump;

	[Header ("Jumping")]
	public Vector3 sittingJumpStrength = new Vector3 (20, 5, 0);
	public float rampJumpBoost = 5;
	public float crashJumpDelay = 1.5f;
	public float jumpStrength {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.jumpStrength; }
	}
	bool canDoubleJump {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.canDoubleJump; }
	}
	float doubleJumpStrength {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.doubleJumpStrength; }
	}
	
	/// <summary>
	/// Vector3.zero marks "no jump recorded", so Landing only updates the furthest-jump stat once
	/// per jump.
	/// </summary>
	Vector3 jumpStartPosition = Vector3.zero;
	
	[NonSerialized]
	public bool onRamp;
	/// <summary>
	/// True from a Jump call until the following fixed step. While set, MovePlayer stops snapping
	/// to terrain and TouchDown ignores input.
	/// </summary>
	bool waitingToJump;
	/// <summary>
	/// Built up in Touching while held and cleared in TouchUp. A double jump needs a tap of 0.2
	/// seconds or less.
	/// </summary>
	float touchLengthTimer;
	/// <summary>
	/// jumpedOnce, jumpReleased and doubleJumped make the double jump need a release after the
	/// first jump and allow only one per airtime. Landing clears all three.
	/// </summary>
	bool jumpedOnce;
	bool jumpReleased;
	bool doubleJumped;
	
	[Header ("Flipping")]
	public float flipDelay = 0.1f;
	public float proximityFlipHeight = 7;
	float backflipSpeed {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.backflipSpeed; }
	}
	float unwindSpeed {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.unwindSpeed; }
	}
	int landingTargetSize {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.landingTargetSize; }
	}
	float defaultAirDrag {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.defaultAirDrag; }
	}
	float flippingAirDrag {
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.flippingAirDrag; }
	}
	/// <summary>
	/// False for flipDelay seconds after each change into jumping or flipping, so a held touch
	/// can't start rotating right at takeoff.
	/// </summary>
	bool flippingAllowed;
	/// <summary>
	/// Three-step flip detector. 0 waits for playerAngle in 180–200, 1 waits for 160–180 and counts
	/// a flip, 2 waits for 70–90 to rearm.
	/// </summary>
	int flipCheck;
	int flipCounter;
	
	[Header ("Collisions")]
	public float collisionDelay = 0.2f;
	public float bounceCollisionDelay = 0.2f;
	/// <summary>
	/// Copied into preventLandingDetatch on landing, so the slope change at touchdown doesn't count
	/// toward the detach angle straight away.
	/// </summary>
	public float landingDetatchDelay = 0.08f;
	public float crashBounceAngle = 40;
	
	float preventLandingCollision;
	float preventLandingDetatch;
	int bounceCount;
	
	[Header ("Detatch Angle")]
	public MinMaxFloat detatchAngleBoarding = new MinMaxFloat (15, 5);
	public MinMaxFloat detatchAngleHover = new MinMaxFloat (7, 3);
	MinMaxFloat detatchAngle {
		get { return player.invincible ? detatchAngleHover : detatchAngleBoarding; }
	}

	[Header ("Hover")]
	public float hoverHeight = 1.6f;
	public float hoverPhaseSpeed = 0.6f;
	public float hoverPhaseDepth = 1;
	public float hoverLerpSpeed = 3;

	[Header ("Rotation")]
	public float rotateTerrainSpeedBoarding = 20;
	public float rotateTerrainSpeedHover = 5;
	float rotateTerrainSpeed {
		get { return player.invincible ? rotateTerrainSpeedHover : rotateTerrainSpeedBoarding; }
	}

	[Header ("Terrain Info")]
	public TerrainInfo colliderBelow;
	public TerrainInfo terrainBelow;
	public TerrainInfo lastKnownTerrainInfo;
	
	/// <summary>
	/// Distance travelled on the current rail, built up in UpdateGrind. It scores a grind boost
	/// past grindBoostDistance and a grind kiss if the rail is left within grindKissDistance.
	/// </summary>
	float grindDistance;
	/// <summary>
	/// True once a rail lies below the board. It widens the ground raycast mask to include the
	/// grind layer and forces hover height to zero.
	/// </summary>
	public bool aboveGrindRail;
	GrindSurface currentGrindSurface;
	
	[Header ("Components")]
	public GameObject spriteObject;
	public SpriteInstance boardingSprite;
	
	Player player;
	Transform rotateTrans;
	Rigidbody2D thisRigidbody;
	Transform thisTrans;
	/// <summary>
	/// Half of the y size is used throughout as the distance from the player's centre to the bottom
	/// of the board.
	/// </summary>
	Vector2 thisSize { get { return Singleton<CharacterManager>.Instance.currentCharacterScript.boardingSprite.planeSize; } }
	
	[Header ("Pulse")]
	public MinRangeFloat boostEffectScale = new MinRangeFloat (true, 0.3f, 0.7f);
	public MinRangeFloat boostPitchRange = new MinRangeFloat (true, 0.6f, 0.8f);
	public MinMaxFloat boostPulseSize = new MinMaxFloat (0, 10);
	public MinMaxFloat boostPulseAlpha = new MinMaxFloat (1, 0);
	public float boostPulseTime = 0.3f;
	
	[Header ("Board")]
	public Vector3 boardThrowStrength = new Vector3 (0, 17, 0);
	public Vector3 boardThrowStrengthSitting = new Vector3 (5, 20, 0);
	public float boardThrowTorque = -150;
	
	[Header ("Grinding")]
	public float grindKissDistance = 4;
	public float grindBoostDistance = 60;
	public float maxBouncReflect = 30;
	/// <summary>
	/// Applied as a leftward force when the player is about to fall off a chasm edge.
	/// </summary>
	public float nudgeStrength = 100;
	
	void Awake ()
	{
		// Other methods use these cached references without null checks, so they must be set
		// before the first Update or touch call.
		player = Singleton<Player>.Instance;
		rotateTrans = player.rotateTrans;
		thisRigidbody = rigidbody2D;
		thisTrans = transform;
	}
	
	void Start ()
	{
		// Sets the starting floor of the boost range to the player's minimum speed. ResetSpeed
		// later sets the range to zero instead.
		boostSpeed = player.speedLimit.min;
		boost.min = player.speedLimit.min;
	}
	
	void OnEnable ()
	{
		aboveGrindRail = false;
	}
	
	void OnDisable ()
	{
		// Clears in-progress flip and jump-distance tracking so they aren't carried into the next
		// time the component is enabled.
		flipCounter = 0;
		flipCheck = 0;
		jumpStartPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Order matters here. Speed and hover height are computed first, then MovePlayer uses them,
	/// and UpdateGrind reads the colliderBelow and aboveGrindRail values MovePlayer just set.
	/// </summary>
	void Update ()
	{
		// Skips everything while paused, including the countdown timers.
		if (Time.timeScale <= 0)
			return;
		
		// gamestate changes
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.LevelUp || Singleton<GameStateManager>.Instance.currentGameState == GameState.GameOver || Singleton<GameStateManager>.Instance.currentGameState == GameState.EndOfRun) {
			// At the end of a level or run, a grounded player is made to sit, which also resets
			// the boost level to zero.
			if (player.currentPlayerState == Player.PlayerState.boarding || player.currentPlayerState == Player.PlayerState.grinding)
				ChangePlayerState (Player.PlayerState.sitting);
		}
		
		customPlayerSpeed = GetPlayerSpeed (customPlayerSpeed, Time.deltaTime); // calculates and changes current speed

		player.currentHoverHeight = GetHoverHeight (player.currentHoverHeight, Time.deltaTime);

		if (player.currentPlayerState != Player.PlayerState.resetting)
			MovePlayer (customPlayerSpeed, Time.deltaTime);
		
		UpdateGrind ();
		
		// flip check
		if (player.playerAngle < 200 && player.playerAngle > 180 && flipCheck == 0)
			flipCheck = 1;
		else if (player.playerAngle < 180 && player.playerAngle > 160 && flipCheck == 1) {
			// Flips rotate rotateTrans by positive z, which lowers playerAngle (360 minus the z
			// euler angle). So a flip is counted when the angle drops from the 180–200 band into
			// 160–180.
			flipCounter ++;
			flipCheck = 2;
			
			Singleton<StatsManager>.Instance.currentRun.timesFlipped ++;
			// Only the first flip of a jump can score the proximity variant. Counts above four
			// score as a plain backflip.
			if (flipCounter == 1 && terrainBelow.height <= proximityFlipHeight)
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("proxBackflip", false);
			else if (flipCounter == 1)
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("backflip", false);
			else if (flipCounter == 2)
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("doubleBackflip", false);
			else if (flipCounter == 3)
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("tripleBackflip", false);
			else if (flipCounter == 4)
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("quadrupleBackflip", false);
			else if (flipCounter > 4)
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("backflip", false);
		}
		else if (player.playerAngle < 90 && player.playerAngle > 70 && flipCheck == 2)
			flipCheck = 0;

		// timers
		doubleJumpTimer += Time.deltaTime;
		// These timers keep going negative, and every check compares them with zero, so no clamp
		// is needed.
		preventLandingDetatch -= Time.deltaTime;
		preventLandingCollision -= Time.deltaTime;
	}

	void FixedUpdate ()
	{
		if (Time.timeScale <= 0)
			return;

		// raycast below player for collider ground detection
		Vector3 rayStartPos = thisTrans.position - rotateTrans.up * thisSize.y / 2;
		// Physics-step probe through TerrainManager. While kinematic, MovePlayer overwrites
		// colliderBelow again on the next Update.
		colliderBelow = TerrainManager.GetTerrainBelow (rayStartPos);
	}

	/// <summary>
	/// Reset by TouchDown and increased each Update. A double jump is allowed only within 1 second
	/// of the first jump.
	/// </summary>
	float doubleJumpTimer;
		
	
	// touching input management
	public void TouchDown ()
	{
		// Only a grounded, kinematic player can start a jump. Airborne taps go to the double-jump
		// check in TouchUp instead.
		if (!thisRigidbody.isKinematic || player.currentPlayerState == Player.PlayerState.resetting || waitingToJump || preventJump)
			return;
		
		// store vector to jump
		Vector3 jump;
		// Sitting gives a forward-and-up hop, a ramp adds forward push to the normal jump, and
		// otherwise the jump is straight along the board's up.
		if (player.currentPlayerState == Player.PlayerState.sitting)
			jump = rotateTrans.right * sittingJumpStrength.x + rotateTrans.up * sittingJumpStrength.y;
		else if (onRamp) 
			jump = rotateTrans.right * rampJumpBoost + rotateTrans.up * jumpStrength; 
		else 
			jump = rotateTrans.up * jumpStrength;
			
		// jump!
		Jump (jump, Player.PlayerState.jumping);
		
		jumpedOnce = true;

		// Restarts the one-second double-jump window.
		doubleJumpTimer = 0;
	}
	
	/// <summary>
	/// The first release after a jump only arms jumpReleased, because the check below runs before
	/// the flag is set. A second short tap while still airborne then fires the single double jump.
	/// </summary>
	public void TouchUp ()
	{
		
		// double jump
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay)
			if (canDoubleJump && jumpReleased && doubleJumpTimer <= 1 && !doubleJumped)
				if (player.currentPlayerState == Player.PlayerState.jumping || player.currentPlayerState == Player.PlayerState.flipping)
					if (!thisRigidbody.isKinematic && touchLengthTimer <= 0.2f) {
						// The double jump adds straight-up world strength on top of the current
						// velocity through Jump.
						Singleton<AudioManager>.Instance.PlaySound ("Jump", 1, thisTrans);
						Jump (Vector3.up * doubleJumpStrength, Player.PlayerState.jumping);
						doubleJumped = true;
					}
					
		touchLengthTimer = 0;
		if (jumpedOnce && !jumpReleased)
			jumpReleased = true;
	}
	
	/// <summary>
	/// Called each frame with the current touch state. While airborne, holding rotates the player
	/// into a backflip and releasing unwinds toward the velocity.
	/// </summary>
	public void Touching (bool touching)
	{
		if (touching)
			touchLengthTimer += Time.deltaTime;
		
		// flipping
		if (player.currentPlayerState == Player.PlayerState.resetting || player.currentPlayerState == Player.PlayerState.falling)
			return;
		
		// With backflipSpeed 2, a hold turns 180 * 2 = 360 degrees per second, or one full flip
		// each second.
		if (!thisRigidbody.isKinematic && flippingAllowed && Time.timeScale > 0)
			if (touching) {
				player.currentPlayerState = Player.PlayerState.flipping;			
				
				// air ambience changes to whoosh ambience using flipping air drag value
				thisRigidbody.drag = flippingAirDrag;
				
				// flip when touching
				rotateTrans.rotation = rotateTrans.rotation * Quaternion.Euler (Vector3.forward * 180 * Time.deltaTime * backflipSpeed);
			}
			
			// not touching
			else {
				// Releasing returns to jumping and restores the normal drag, so flipping and plain
				// jumping use different air drag.
				player.currentPlayerState = Player.PlayerState.jumping;
								
				// air ambience changes back to default airdrag value
				thisRigidbody.drag = defaultAirDrag;
				
				// unwind to face velocity when not touching (from flip or ramp)
				Utilities.RotateToFaceDirection (rotateTrans, player.currentVelocity, unwindSpeed);
			}
		
		// can jump again after touch up & hitting ground
		if (!touching && preventJump && thisRigidbody.isKinematic && player.currentPlayerState != Player.PlayerState.sitting)
			preventJump = false;
	}
	
	
	// state change
	public void ChangePlayerState (Player.PlayerState newState)
	{
		// A request for the current state does nothing, so side effects such as the prevention
		// coroutines run only on real transitions.
		if (newState == player.currentPlayerState)
			return;

		switch (newState) {				
		case Player.PlayerState.flipping:
		case Player.PlayerState.jumping:
			// Jumping and flipping hand movement to physics. JumpOnFixedUpdate has already set the
			// velocity before this switch.
			thisRigidbody.isKinematic = false;
			
			player.boardObj.SetActive (false);		
							
			// Each transition into an airborne state restarts the flip lockout.
			StartCoroutine (PreventFlipping (flipDelay));			
			break;

		case Player.PlayerState.boarding:
			thisRigidbody.isKinematic = true;
			break;

		case Player.PlayerState.grinding:
			thisRigidbody.isKinematic = true;
			break;

		case Player.PlayerState.sitting:
			// Sitting drops the boost level to zero and blocks jumping for crashJumpDelay seconds.
			thisRigidbody.isKinematic = true;
		
			// boost level to 0
			UpdateBoostValues (0);
			
			// cant jump for a while
			StartCoroutine (PreventJumping (crashJumpDelay));

			break;

		case Player.PlayerState.falling:
			thisRigidbody.isKinematic = false;
			player.currentPlayerState = Player.PlayerState.falling;
			
			// face velocity direction on the point of falling
			Utilities.RotateToFaceDirection (rotateTrans, player.currentVelocity, 100);
			break;
		}
		// set new state
		player.currentPlayerState = newState;
	}
	
	
	// player update
	void MovePlayer (float speed, float deltaTime)
	{
		// The kinematic branch moves the transform itself along raycast terrain. The else branch
		// leaves motion to physics and only looks for a surface to land on.
		if (thisRigidbody.isKinematic) {
			Vector3 rayStartPos = player.currentPosition - rotateTrans.up * thisSize.y / 2;

			// main raycast below player for terrain
			LayerMask useMask = aboveGrindRail ? (LayerMask) (player.grindLayerMask | player.terrainLayerMask) : player.terrainLayerMask;
			
			// The ray is cast from one frame's travel ahead of the board bottom. When not
			// hovering, or when hovering over a rail, it is cast along the board's own up axis
			// rather than world up.
			if (player.invincible && !aboveGrindRail)
				colliderBelow = GetTerrainAheadOfPoint (rayStartPos, speed * deltaTime, useMask, failHeight:100);
			else
				colliderBelow = GetTerrainAheadOfPoint (rayStartPos, speed * deltaTime, useMask, failHeight:2 + player.currentHoverHeight, rotateTrans:rotateTrans);

			// while grinding, if the line breaks, or if not grinding and the angle is too great...
			if (!colliderBelow.found || (aboveGrindRail && colliderBelow.height > 2 + player.currentHoverHeight) || (preventLandingDetatch <= 0 && colliderBelow.height > -0.5f && ReachedDetatchAngle (colliderBelow.angle))) {	
				// Detaches with zero extra strength, keeping the current velocity. This happens
				// when nothing is ahead, when the rail drops more than 2 plus the hover height
				// below, or when the slope turns past the detach angle after the landing grace
				// period.
				Jump ();
				player.colliderBelow = colliderBelow;
			}
			
			// wait until after player has jumped before moving further
			if (waitingToJump) {
				// Between Jump and the next fixed step, the player keeps coasting along the
				// current velocity instead of snapping to the surface.
				thisTrans.position = player.currentPosition + player.currentVelocity * deltaTime;
			}
				
			// only if still boarding ;)
			else if (thisRigidbody.isKinematic) {
				// move forwards & set new target position
				thisTrans.position = GetNextPosition (player.currentPosition, colliderBelow, speed * deltaTime, thisSize.y / 2 + player.currentHoverHeight);
				
				// rotate player
				Utilities.RotateToFaceDirection (rotateTrans, colliderBelow.direction, rotateTerrainSpeed);
				
				// grinding up to kinked angle, requires a reposition to the new terrain
				if (aboveGrindRail && terrainBelow.height <= colliderBelow.height) {
					// The terrain under the rail has risen to the rail's height or above it, so
					// the ride moves onto that terrain through a fresh landing. Any banked chain
					// score turns into boost levels.
					ChangePlayerState (Player.PlayerState.boarding);
					aboveGrindRail = false;
					Landing ();
					
					int bankScore = Singleton<ScoreManager>.Instance.BankChainScore ();
					if (bankScore > 0)
						IncreaseBoostLevel (bankScore);
				}
				
				// get terrain below cannon player when above a grind rail (which shouldnt be checked for thickness)
				if (aboveGrindRail) {
					Vector3 terrainCheckPos = thisTrans.position - rotateTrans.up * thisSize.y / 2;
					// Terrain under a rail is cast from 1 unit above the board bottom so the rail
					// itself isn't hit.
					terrainBelow = GetTerrainBelow (terrainCheckPos, player.terrainLayerMask, 1);
				}
				else {
					terrainBelow = colliderBelow;
					// Height is zeroed because the player is riding this surface directly.
					terrainBelow.height = 0;
				}
					
				#region Ramps
				// ramps
				if (colliderBelow.obj != null) {
					// Ramp scoring fires only on the frame the player moves from non-ramp to ramp.
					// When no object is hit, onRamp keeps its previous value.
					bool wasOnRamp = onRamp;
					onRamp = colliderBelow.obj.tag == "Ramp"; 
					
					if (!wasOnRamp && onRamp) {
						Singleton<ScoreManager>.Instance.TriggerScoreEvent ("rampKicker", true);
						
						Singleton<StatsManager>.Instance.currentRun.rampsJumped ++;
						Singleton<StatsManager>.Instance.statsProfile._rampsJumped ++; 
							
						if (!player.invincible) {
							// The ramp sound's volume follows speedScale plus 0.2 and uses a fixed
							// pitch of 0.8.
							AudioObject rampJumpSound = Singleton<AudioManager>.Instance.PlaySound ("Ramp Hit", player.speedScale + 0.2f, thisTrans);
							if (rampJumpSound != null)
								rampJumpSound.pitch = 0.8f;
						}
					}
				}		
				#endregion
			}
		}
		// not boarding
		else {
			// Airborne probes are cast straight down from well above (15 for terrain, 14 for
			// rails), so surfaces slightly above the board are still found.
			Vector3 rayStartPos = rotateTrans.position - rotateTrans.up * thisSize.y / 2;
								
			#region Terrain / grind rail checks			
			// raycast below player for terrain collider, fail if not found
			terrainBelow = GetTerrainBelow (rayStartPos, player.terrainLayerMask, 15);
			if (!terrainBelow.found) {
				// When no terrain is found below, the player is placed back above the last terrain
				// hit, along its normal, at board and hover height.
				Debug.LogError (Time.time + " - player fell through terrain");
				thisTrans.position = lastKnownTerrainInfo.position + lastKnownTerrainInfo.normal * (thisSize.y / 2 + player.currentHoverHeight);
			}
			
			// Set when a rail ride must end this frame, which also blocks landing back onto that
			// rail.
			bool forceRideEnd = false;
			
			// raycast below player for grind rail, jump or chase until grind ends if found
			TerrainInfo grindRailTerrainInfo = GetTerrainBelow (rayStartPos, player.grindLayerMask, 14);
			if (grindRailTerrainInfo.found) {
				// A rail only becomes active once the board is above it (height greater than
				// zero).
				if (!aboveGrindRail && grindRailTerrainInfo.height > 0)
					aboveGrindRail = true;
				
				// continue test if above rail
				if (aboveGrindRail) {
					// will jump, or other circumstances mean to end 
					if (terrainBelow.height < grindRailTerrainInfo.height || player.currentPlayerState == Player.PlayerState.falling 
						|| grindRailTerrainInfo.height <= 0 && !LandingAngleCheck (grindRailTerrainInfo.angle))
					{
						// The ride ends if terrain lies above the rail, if the player is falling,
						// or if the board has reached the rail at an angle LandingAngleCheck
						// rejects.
						forceRideEnd = true;
						aboveGrindRail = false;
					}
					
					colliderBelow = grindRailTerrainInfo;
				}
			}
			
			if (!grindRailTerrainInfo.found || !aboveGrindRail) {
				// Dropping the rail falls back to terrain. Leaving after a grind of at most
				// grindKissDistance scores a grind kiss.
				aboveGrindRail = false;
				forceRideEnd = false;
				colliderBelow = terrainBelow;
				
				// grind kiss
				if (grindDistance > 0 && grindDistance <= grindKissDistance)
					Singleton<ScoreManager>.Instance.TriggerScoreEvent ("grindKiss");
					
				player.wingsuitGrinded = false;
			}
			#endregion
			
			// landing
			bool heightCheck = false;
			// Terrain counts as reached within the hover height. A rail must be reached at height
			// zero or below, since hover height is zero over rails.
			if (!aboveGrindRail && colliderBelow.height <= 0 + player.currentHoverHeight)
				heightCheck = true;
			else if (aboveGrindRail && colliderBelow.height <= 0)
				heightCheck = true;
			
			// can only land if...
			if (heightCheck == true) {
				// landing collision is not prevented, player is not in a chasm and the grind ride is not forced to end
				if (preventLandingCollision > 0 || (player.inChasm && !aboveGrindRail) || (aboveGrindRail && forceRideEnd))
					heightCheck = false;
			}
			
			// land and rerun move function afterwards
			if (heightCheck) {
				// Landing switches to a kinematic state, so the recursive call takes the ground
				// branch and places the player on the surface in the same frame.
				Landing ();
				MovePlayer (customPlayerSpeed, deltaTime);
			}

			// player belly rotation (airborne)
			if (player.currentPlayerState == Player.PlayerState.falling) 
				Utilities.RotateToFaceDirection (rotateTrans, player.currentVelocity, unwindSpeed);

		}	
		
		// These values are published to Player, and ReachedDetatchAngle and Landing read them on
		// later calls.
		player.terrainBelow = terrainBelow;
		player.colliderBelow = colliderBelow;

		#region Grind alignment
		// align grind rail to centre of board
		Vector3 grindAlign = Vector3.zero;
		// Worked example: with start.x 100 and length 40, x 60 gives progress 0 (end.z) and x 100
		// gives 1 (start.z). UpdateGrind ends the surface once x passes start.x.
		if (aboveGrindRail && currentGrindSurface != null) {
			float progress = (thisTrans.position.x - (currentGrindSurface.start.x - currentGrindSurface.length)) / currentGrindSurface.length;
			grindAlign.z = Mathf.Lerp (currentGrindSurface.end.z, currentGrindSurface.start.z, progress);
		}
		
		// Eases the sprite toward the rail's z at a rate of 4 per second. Off a rail the target is
		// zero, so it drifts back.
		rotateTrans.localPosition = Vector3.Lerp (rotateTrans.localPosition, grindAlign, deltaTime * 4);
		#endregion
	}
	
	
	/// <summary>
	/// The target is the hit point raised along the normal by height, and every case moves exactly
	/// distance toward it. A target behind is replaced by a step along the surface. A target above,
	/// or any target while hovering, is aimed 3 units further along the surface. A target below is
	/// approached in a straight line.
	/// </summary>
	Vector3 GetNextPosition (Vector3 currentPosition, TerrainInfo targetTerrainInfo, float distance, float height)
	{
		Vector3 nextPosition = targetTerrainInfo.position + targetTerrainInfo.normal * height;
		
		if (nextPosition.x <= currentPosition.x)
			nextPosition = currentPosition + (Vector3) targetTerrainInfo.direction.normalized * distance;
			
		else if (nextPosition.y >= currentPosition.y || player.invincible) {
			Vector3 vectorToTarget = (nextPosition + (Vector3) targetTerrainInfo.direction * 3 - currentPosition).normalized;
			nextPosition = currentPosition + vectorToTarget * distance;
		}
		else {
			Vector3 vectorToTarget = (nextPosition - currentPosition).normalized;
			nextPosition = currentPosition + vectorToTarget * distance;
		}

		return nextPosition;
	}
	
	[Button (typeof (MovementSnowboard), "SnapToTerrain")]
	public bool snapToTerrain;
	
	/// <summary>
	/// Drops the player onto terrain found from 10 units above, with the board bottom on the
	/// surface and rotation snapped instantly. If nothing is found, nothing changes.
	/// </summary>
	public void SnapToTerrain ()
	{
		Vector3 rayStartPos = rotateTrans.position - rotateTrans.up * thisSize.y / 2;
		colliderBelow = GetTerrainBelow (rayStartPos, player.terrainLayerMask, 10);
		
		if (colliderBelow.found) {
			Utilities.RotateToFaceDirection (rotateTrans, colliderBelow.direction, 0, 0, false);			
			thisTrans.position = colliderBelow.position + colliderBelow.normal * thisSize.y / 2;
			player.currentPosition = thisTrans.position;
			player.terrainBelow = colliderBelow;
			player.colliderBelow = colliderBelow;
		}
	}
	/// <summary>
	/// Returns the new speed by easing currentSpeed toward a target at lerpSpeed per second, after
	/// boosting it up to boostSpeed. Ice and the boost timer feed in first.
	/// </summary>
	float GetPlayerSpeed (float currentSpeed, float deltaTime)
	{	
		if (player.currentMaterial == SurfaceMaterial.Ice) {
							
			// once
			if (!previouslyOnIce) {
				Singleton<StatsManager>.Instance.currentRun.icePatchesSlid ++;
				Singleton<StatsManager>.Instance.statsProfile._icePatchesSlid ++;
				// Entering ice adds one level with tricksLanded 1, so the trick part is zero and
				// the returned level is half the old level fraction. For example, level 6 of 12
				// gives 0.25.
				float level = UpdateBoostValues (currentBoostLevel + 1, 1);
				boostTimer = boostTime.Lerp (level);
				
				if (Player.boostEvent != null)
					Player.boostEvent (1);
				
				Singleton<ScoreManager>.Instance.TriggerScoreEvent ("iceSlide");
			}

			// sonic boom scales with ice patch combo
			player.SonicBoom ((float) currentBoostLevel / (float) boostLevelsTotal);
			
			// overwrite speed while on ice (scaled with slope angle)
			currentSpeed += iceSpeed * hillMomentum  * deltaTime;
		}
		previouslyOnIce = player.currentMaterial == SurfaceMaterial.Ice;

		boostTimer -= deltaTime;
		
		// Boost rises at boostIncreaseLerp per second while the timer runs and falls at
		// boostDecreaseLerp per second, so with the defaults it jumps up fast and fades slowly.
		if (boostTimer > 0 && boostSpeed < boost.max)		
			boostSpeed = Mathf.MoveTowards (boostSpeed, boost.max, deltaTime * boostIncreaseLerp);
		else if (boostSpeed != boost.min)
			boostSpeed = Mathf.MoveTowards (boostSpeed, boost.min, deltaTime * boostDecreaseLerp);
		
		float targetSpeed;
		float lerpSpeed;
				
		// sitting
		if (player.currentPlayerState == Player.PlayerState.sitting || player.currentPlayerState == Player.PlayerState.resetting) {
			// Sitting and resetting ease toward zero at a rate set by current speed.
			targetSpeed = 0;
			lerpSpeed = lerpSpeedSitting.Lerp (player.speedScale);
		}
		
		// boarding
		else {			
			// accelerate over a certain angle
			if (colliderBelow.angle > 0 && colliderBelow.angle < 90)
				hillMomentum = player.speedLimit.Lerp (colliderBelow.angle / 70);
			
			// The target is the larger of the landing momentum and the scaled slope speed. Landing
			// momentum applies only on the call right after Landing, because it is cleared below.
			targetSpeed = Mathf.Max (fallMomentum, hillMomentum * hillMomentumFactor);
			
			lerpSpeed = lerpSpeedBoarding;
						
			// increase speed
			if (currentSpeed < boostSpeed)
				currentSpeed = Mathf.Lerp (currentSpeed, boostSpeed, deltaTime * boostLerpSpeed);
		}

		// once airborne, lose fall momentum
		if (fallMomentum > 0)
			fallMomentum = 0;

		// current speed slows down to board speed
		return Mathf.Lerp (currentSpeed, targetSpeed, deltaTime * lerpSpeed);
	}
	
	/// <summary>
	/// Clears boost, momentum and flip state for a new run. Unlike Start, it sets the boost floor
	/// to zero.
	/// </summary>
	public void ResetSpeed ()
	{
		previouslyOnIce = false;
		boostTimer = 0;
		boost.min = 0;
		boost.max = 0;
		boostSpeed = 0;
		hillMomentum = 0;
		fallMomentum = 0;
		flipCounter = 0;
		flipCheck = 0;
		bounceCount = 0;
		preventLandingCollision = 0;
		aboveGrindRail = false;
	}
	
	/// <summary>
	/// Over a rail the height is always zero. Hovering bobs between hoverHeight minus and plus
	/// hoverPhaseDepth (1.6 ± 1 gives 0.6 to 2.6 with the defaults). Non-hovering players get zero,
	/// and the result is clamped to 0 to 2 × hoverHeight.
	/// </summary>
	float GetHoverHeight (float currentHeight, float deltaTime)
	{
		if (aboveGrindRail)
			return 0;
		
		float targetHeight;
		if (player.invincible) {
			targetHeight = hoverHeight + Mathf.PingPong (Time.time * hoverPhaseSpeed, hoverPhaseDepth * 2) - hoverPhaseDepth;
			
			// if in the air from a jump, blend towards slope velocity height adjustment
			if (!thisRigidbody.isKinematic)
				currentHeight = hoverHeight + player.currentVelocity.y / player.speedLimit.max * hoverHeight * 2; 
		}
		else {
			currentHeight = 0;
			targetHeight = 0;
		}
		
		currentHeight = Mathf.Lerp (currentHeight, targetHeight, deltaTime * hoverLerpSpeed);
		
		return Mathf.Clamp (currentHeight, 0, hoverHeight * 2);
	}
	
	// used to break terrain colliders once the force is too great
	bool ReachedDetatchAngle (float angle)
	{
		// Compares against the angle published to player.colliderBelow on the previous move. The
		// signed DeltaAngle means only a change in one direction can exceed the threshold and
		// detach.
		float detatchAngleMagnitude = detatchAngle.Lerp (player.speedScale);
		float angleDelta = Mathf.DeltaAngle (player.colliderBelow.angle, angle);
		if (angleDelta > detatchAngleMagnitude)
			return true;
		return false;
	}
	
	void UpdateGrind ()
	{
		// check for end is current surface
		if (currentGrindSurface != null && thisTrans.position.x > currentGrindSurface.start.x) {
			// A surface ends once the player passes its start.x, which is the far end in the
			// alignment math in MovePlayer.
			currentGrindSurface.EndGrind ();
			currentGrindSurface = null;
		}

		else if (aboveGrindRail && currentGrindSurface == null && colliderBelow.obj != null) {
			// The found component is swapped for its thisSurface reference, and that object
			// receives the grind updates.
			currentGrindSurface = colliderBelow.obj.GetComponent <GrindSurface> ();
			if (currentGrindSurface != null)
				currentGrindSurface = currentGrindSurface.thisSurface;
		}
		
		else if (aboveGrindRail && currentGrindSurface != null && player.currentPlayerState == Player.PlayerState.grinding) {
			currentGrindSurface.UpdateGrind (thisTrans.position.x);
			// Builds up distance only while actually grinding. Every other case resets it to zero.
			grindDistance += player.currentMagnitude * Time.deltaTime;
		}
		else
			grindDistance = 0;
		
		// double boost distance
		if (grindDistance > grindBoostDistance) {
			// Each grindBoostDistance units of continuous grinding gives one boost level, then the
			// count starts again.
			grindDistance = 0;
			IncreaseBoostLevel (1);
			Singleton<ScoreManager>.Instance.TriggerScoreEvent ("grindBoost");
		}
	}
	
	/// <summary>
	/// The ray starts rayHeightOffset along up and distance along right from point, and is cast
	/// rayLength back down. With the defaults, a hit at fraction 0.5 gives height 0 (level with
	/// point) and 0.6 gives 2 (below it).
	/// </summary>
	TerrainInfo GetTerrainAheadOfPoint (Vector3 point, float distance, LayerMask useMask, float failHeight = 100, Transform rotateTrans = null, float rayHeightOffset = 10, float rayLength = 20)
	{				
		TerrainInfo terrainInfo = new TerrainInfo ();
		
		Vector3 up = rotateTrans != null ? rotateTrans.up : Vector3.up;
		Vector3 right = rotateTrans != null ? rotateTrans.right : Vector3.right; // use right for getting down below player
		
		Vector3 rayStart = point + up * rayHeightOffset + right * distance;
		Vector3 rayDirection = -up;

		RaycastHit2D hit = Physics2D.Raycast (rayStart, rayDirection, rayLength, useMask);
		
		if (hit.collider == null) {
			terrainInfo.found = false;
			return terrainInfo;
		}
		
		// Hits whose normal is exactly horizontal are treated as not found, so vertical walls
		// never count as ground.
		if (hit.normal == Vector2.right || hit.normal == -Vector2.right) {
			terrainInfo.found = false;
			return terrainInfo;
		}

		terrainInfo.found = true;
		terrainInfo.position = hit.point;
		terrainInfo.normal = hit.normal;
		terrainInfo.direction = Vector3.Cross (hit.normal, Vector3.forward);
		terrainInfo.angle = Utilities.GetAngleFromVector (terrainInfo.direction);
		terrainInfo.height = hit.fraction * rayLength - rayHeightOffset;
		terrainInfo.obj = hit.collider.gameObject;
			
		// Only successful look-ahead hits update the recovery point that MovePlayer uses when no
		// terrain is below.
		lastKnownTerrainInfo = terrainInfo;
		
		return terrainInfo;
	}
	
	/// <summary>
	/// Casts 1000 units straight down in world space from rayHeightOffset above point. Unlike the
	/// look-ahead probe, it does not touch lastKnownTerrainInfo.
	/// </summary>
	public TerrainInfo GetTerrainBelow (Vector3 point, LayerMask layerMask, float rayHeightOffset = 1)
	{
		TerrainInfo terrainInfo = new TerrainInfo ();
		
		Vector3 rayStart = point + Vector3.up * rayHeightOffset;
		
		RaycastHit2D hit = Physics2D.Raycast (rayStart, -Vector3.up, 1000, layerMask);
		
		if (hit.collider != null) {
			terrainInfo.found = true;
			terrainInfo.position = hit.point;
			terrainInfo.height = hit.fraction * 1000 - rayHeightOffset;
			terrainInfo.normal = hit.normal;
			terrainInfo.direction = Vector3.Cross (terrainInfo.normal, Vector3.forward);
			terrainInfo.angle = Utilities.GetAngleFromVector (terrainInfo.direction);
			terrainInfo.obj = hit.collider.gameObject;
		}
		else
			terrainInfo.found = false;
			
		return terrainInfo;
	}
	
	/// <summary>
	/// With the default zero strength, the body leaves the surface with its current velocity, which
	/// is how MovePlayer detaches.
	/// </summary>
	public void Jump (Vector3 strength = new Vector3 (), Player.PlayerState nextState = Player.PlayerState.jumping)
	{
		StartCoroutine (JumpOnFixedUpdate (strength, nextState));
	}
		
	IEnumerator JumpOnFixedUpdate (Vector3 strength, Player.PlayerState nextState)
	{
		// jump
		thisRigidbody.velocity = player.currentVelocity + strength;
		
		// Velocity is set before the state change makes the body dynamic. Until the next fixed
		// step, MovePlayer just coasts the transform along the current velocity.
		waitingToJump = true;		
		yield return new WaitForFixedUpdate ();
		// After the fixed step, the state change turns on physics, and preventLandingCollision
		// stops immediate ground contact from counting as a landing.
		waitingToJump = false;
		
		if (Player.jumpEvent != null)
			Player.jumpEvent ();
		
		// start position used for furthest jump stat
		jumpStartPosition = thisTrans.position;
		
		// set new state
		ChangePlayerState (nextState);
		
		// airborne ambience and ability to flip after jumping delay
		preventLandingCollision = collisionDelay;
				
		// hover jump sound
		if (player.invincible && strength != Vector3.zero)
			Singleton<AudioManager>.Instance.PlaySound ("HoverJump", 1, thisTrans);
			
		// Every jump is counted, including zero-strength detaches and crash falls.
		Singleton<StatsManager>.Instance.currentRun.timesJumped ++;
		Singleton<StatsManager>.Instance.statsProfile._timesJumped ++;
	}
	
	public void Landing ()
	{
		// Resets the jump flags and gives a short grace period before slope changes can detach the
		// board again.
		preventLandingDetatch = landingDetatchDelay;
		jumpedOnce = false;
		doubleJumped = false;
		jumpReleased = false;
		
		// get jump distance after falling
		if (jumpStartPosition != Vector3.zero) {
			// Only horizontal distance counts, truncated to a whole number for the furthest-jump
			// stat.
			Vector3 jumpDistance = thisTrans.position - jumpStartPosition;
			if ((int) jumpDistance.x > Singleton<StatsManager>.Instance.statsProfile._furthestJump)
				Singleton<StatsManager>.Instance.statsProfile._furthestJump = (int) jumpDistance.x;
			jumpStartPosition = Vector3.zero;
		}
		
		// increase check speed in look ahead						
		player.targetAccelY = 0.3f;
		player.currentAccelY = player.targetAccelY;
		player.accelSampleIndex = 0;

		if (player.invincible && player.currentPlayerState != Player.PlayerState.freefalling)
			Singleton<AudioManager>.Instance.PlaySound ("HoverLand", 1, thisTrans);
		
		// Carries the current speed into the ground state. GetPlayerSpeed then uses it once as the
		// target floor.
		fallMomentum = player.currentMagnitude;
		customPlayerSpeed = fallMomentum;

		if (!player.invincible || aboveGrindRail) {
			// Snaps rotation to the surface angle, except for a hovering player away from rails,
			// whose rotation eases in MovePlayer.
			Quaternion newRotation = Quaternion.AngleAxis (colliderBelow.angle, -rotateTrans.forward);
			rotateTrans.rotation = newRotation;
		}
		
		// Landing results are judged only from jumping or flipping. Falling always ends in
		// sitting, and other states just get the resets below.
		if (player.currentPlayerState == Player.PlayerState.jumping || player.currentPlayerState == Player.PlayerState.flipping) {
			bool landingCheck = LandingAngleCheck (player.colliderBelow.angle);
				
			// boarding
			if (aboveGrindRail) {
				// Landing onto a rail always becomes a grind, without the angle check.
				ChangePlayerState (Player.PlayerState.grinding);
			}
			else if (landingCheck) {				
				// A good landing turns the banked chain score into that many boost levels, which
				// also raises the trick part of the boost level.
				int bankScore = Singleton<ScoreManager>.Instance.BankChainScore ();
				if (bankScore > 0)
					IncreaseBoostLevel (bankScore);
				
				ChangePlayerState (Player.PlayerState.boarding);
				
				if (Player.landingCheckEvent != null)
					Player.landingCheckEvent (true);
			}
			
			// crashing
			else if (!landingCheck) {
				// disallow crashing while cheating the chasm
				if (player.clearedChasm)
					player.clearedChasm = false;
				
				// chain score reset to minimum
				Singleton<ScoreManager>.Instance.LoseChainScore ();
				// A bad landing loses the chain and resets the multiplier to 1 whether or not the
				// player is hovering.
				Singleton<ScoreManager>.Instance.currentChainMultiplier = 1;
				
				// board
				if (player.invincible) {					
					// A hovering player is not thrown off by a bad landing and simply keeps
					// boarding.
					ChangePlayerState (Player.PlayerState.boarding);
				} 

				// no board
				else {
					// A zero-force crash makes the player sit and throws the board, and Crash also
					// requests game over during gameplay.
					Crash (Vector3.zero);
					Singleton<AudioManager>.Instance.PlaySound ("CrashLand", 1, thisTrans);
					
					if (Singleton<GuiGameOver>.Instance != null)
					Singleton<GuiGameOver>.Instance.SetMessage ("crash");
				
					Singleton<StatsManager>.Instance.currentRun.badLandings ++;
					Singleton<StatsManager>.Instance.statsProfile._badLandings ++;
				}
				
				if (Player.landingCheckEvent != null)
					Player.landingCheckEvent (false);
				
			}
			
			#region Boarding / crashing results
			// angle and progress checks - accumulated bad landings attributed to player (when landing is complete)
			if (landingCheck) {
				// A chasm jump counts only when the landing that follows is good.
				if (player.clearedChasm) {
					player.clearedChasm = false;
					Singleton<StatsManager>.Instance.currentRun.chasmsJumped ++;
					Singleton<StatsManager>.Instance.statsProfile._chasmsJumped ++;
				}
				
				// remember flips on this jump
				if (flipCounter > 0) {
					
					// landing
					Singleton<StatsManager>.Instance.currentRun.flipsLanded += flipCounter;
					Singleton<StatsManager>.Instance.statsProfile._flipsLanded += flipCounter;
					
					// backflip until crash
					Singleton<StatsManager>.Instance.flipsSinceLastCrash += flipCounter;
				}
			}
			#endregion
		}
		else if (player.currentPlayerState == Player.PlayerState.falling) {
			ChangePlayerState (Player.PlayerState.sitting);	
			if (Player.landingCheckEvent != null)
				Player.landingCheckEvent (false);
		}
	
		// Recomputed from the new rotation so the flip detector and the next angle check start
		// from the landed pose.
		player.playerAngle = 360 - rotateTrans.localEulerAngles.z;
			
		flipCounter = 0;
		flipCheck = 0;
		bounceCount = 0;
				
		// nextButton is used without a null check on GuiGameOver here, unlike the SetMessage
		// calls.
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.GameOver)
			Singleton<GuiGameOver>.Instance.nextButton.SetActive (true);
			
		player.DetermineSurfaceMaterial ();
		
		if (Player.landingEvent != null)
			Player.landingEvent ();
	}
	
	// sit state only
	IEnumerator PreventJumping (float delay)
	{
		// Uses Time.time, so the wait follows scaled game time.
		preventJump = true;

		float wait = Time.time + delay;
		while (Time.time < wait)
			yield return null;
		preventJump = false;
	}
	
	IEnumerator PreventFlipping (float delay)
	{
		flippingAllowed = false;
		
		float wait = Time.time + delay;
		while (Time.time < wait)
			yield return null;
		flippingAllowed = true;
	}
	
	bool LandingAngleCheck (float checkAngle)
	{
		// Uses the absolute shortest angle between surface and player. A player at 355 landing on
		// 10 gives a difference of 15, which passes only if landingTargetSize is greater than 15.
		float angleDelta = Mathf.DeltaAngle (checkAngle, player.playerAngle);
		
		angleDelta = Mathf.Abs (angleDelta);
		
		return angleDelta < landingTargetSize;
	}
	
	/// <summary>
	/// Adds boost levels, plays boost sounds and a pulse scaled by the returned level, and restarts
	/// boostTimer from boostTime at that level.
	/// </summary>
	public void IncreaseBoostLevel (int addLevel)
	{
		// boost event with add level amount
		if (Player.boostEvent != null)
			Player.boostEvent (addLevel);
		
		
		// boost max/min properties will flow through to board speed
		float level = UpdateBoostValues (currentBoostLevel + addLevel, addLevel);
		
		// The trick-based level drives effect size and pitch, so bigger combos give louder, higher
		// and larger pulses.
		float effectScale = boostEffectScale.Lerp (level);
		
		// boost sounds
		AudioObject boostSound = Singleton<AudioManager>.Instance.PlaySound ("Boost", effectScale, thisTrans);
		AudioObject boostDecaySound = Singleton<AudioManager>.Instance.PlaySound ("BoostDecay", effectScale, thisTrans);
		
		// ensure izel boost sound works
		if (Singleton<CharacterManager>.Instance.currentCharacter == Character.Type.Izel)
			Singleton<AudioManager>.Instance.PlaySound ("RocketBoostStart", effectScale, thisTrans);
		
		if (boostSound != null)
			boostSound.pitch = boostPitchRange.Lerp (effectScale);
				
		if (boostDecaySound != null)
			boostDecaySound.pitch = boostPitchRange.Lerp (effectScale);
				
		// pulse (this runs on the PLAYER class)
		player.Pulse (boostPulseSize.min * effectScale, boostPulseSize.max * effectScale, boostPulseAlpha.min * effectScale, boostPulseAlpha.max * effectScale, boostPulseTime);
		
		// sonic boom
		player.SonicBoom (level);

		// board speed
		
		// will head towards the level eventually...
		// set this always
		boostTimer = boostTime.Lerp (level);
	}
	
	/// <summary>
	/// Lowers the level with tricksLanded 0, so the trick part becomes −1/9 and boost.max drops.
	/// boostTimer is left as it is.
	/// </summary>
	public void DecreaseBoostLevel (int removeLevel)
	{
		UpdateBoostValues (currentBoostLevel - removeLevel);
	}
	
	/// <summary>
	/// Worked example with 12 levels: current 3, newLevel 5, tricksLanded 2. That gives tricksLevel
	/// 1/9 ≈ 0.111 and oldLevel 0.25, so level = clamp01(0.111 + 0.125) ≈ 0.236. boost.min uses the
	/// passive lerp at 5/12. The returned level is computed from the old level, before the clamp
	/// updates it.
	/// </summary>
	public float UpdateBoostValues (int newLevel, int tricksLanded = 0)
	{
		// level 0-1 based on tricks (1-10)
		float tricksLevel = (tricksLanded - 1) / 9.0f;
		
		// delta height
		float oldLevel = (float) currentBoostLevel / (float) boostLevelsTotal;
		
		currentBoostLevel = Mathf.Clamp (newLevel, 0, boostLevelsTotal);
		
		// delta speed (passive only)
		float passiveNormalised = passiveBoost.Lerp ((float) currentBoostLevel / (float) boostLevelsTotal);
		
		float level = Mathf.Clamp01 (tricksLevel + (oldLevel * 0.5f));
		
		float activeNormalised = activeBoost.Lerp (level) + boostOffset;
		
		boost.min = player.speedLimit.Lerp (passiveNormalised);
		boost.max = player.speedLimit.Lerp (activeNormalised);
		
		return level;
	}
	
	/// <summary>
	/// Ends the run during gameplay unless preventGameOver is set, then either launches the player
	/// into a fall or sits them down, and resets all speed sources to the minimum.
	/// </summary>
	public void Crash (Vector3 fallStrength, bool preventGameOver = false)
	{
		// game over
		if (!preventGameOver && Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay)
			Singleton<GameStateManager>.Instance.ChangeGameState (GameState.GameOver);
		
		// shake the camera
		Singleton<CameraScript>.Instance.Shake (0.6f, 0.4f);
		
		// board throw
		if (fallStrength != Vector3.zero || player.inChasm) {
			// A non-zero force, or being over a chasm, sends the player into a physics fall with
			// the board thrown harder. Otherwise the player sits.
			Jump (fallStrength, Player.PlayerState.falling);
			
			player.ThrowBoard (boardThrowStrength + fallStrength, boardThrowTorque, true);
		} 
		else {
			ChangePlayerState (Player.PlayerState.sitting);

			player.ThrowBoard (boardThrowStrengthSitting, boardThrowTorque, false);
		}		
		
		// speed reduction
		boostSpeed = player.speedLimit.min;
		// The boost range collapses to the minimum speed limit, so any running boostTimer can't
		// raise speed again.
		boost.min = player.speedLimit.min;
		boost.max = player.speedLimit.min;
		fallMomentum = player.speedLimit.min;
		customPlayerSpeed = player.speedLimit.min;
				
		flipCounter = 0;
		flipCheck = 0;
		
		Singleton<StatsManager>.Instance.flipsSinceLastCrash = 0;
	}
	
	/// <summary>
	/// Enter and stay both run TriggerEvent, so its checks repeat on every physics step while the
	/// triggers overlap.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		TriggerEvent (col);
	}
	
	void OnTriggerStay2D (Collider2D col)
	{
		TriggerEvent (col);
	}
	
	
	
	#region Chasm trigger rescue
	/// <summary>
	/// Reads and writes the current character's stats, so a rescue used here is spent on that
	/// character's profile.
	/// </summary>
	public int chasmRescues { 
		get { return Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues; }
		set { Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues = value; }
	}
	
	public bool preventChasmCrash {
		get { return chasmRescues > 0 || Singleton<DebugManager>.Instance.disableGameOver; }
	}
	#endregion
	
	/// <summary>
	/// Handles obstacles, chasms and elders during gameplay. The camera zoom at the end runs in any
	/// game state.
	/// </summary>
	public void TriggerEvent (Collider2D col)
	{
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay) {
			
			#region Obstacle
			if (col.tag == "Obstacle") {
				Obstacle obstacle = col.gameObject.GetComponent<Obstacle> ();
				
				// get component from adjacent object...
				if (obstacle == null)
					return; 
				
				// bounce, onestep and ice can all bounce you forward
				if (preventLandingCollision <= 0 && obstacle.bounceable && (player.currentPlayerState == Player.PlayerState.jumping || player.currentPlayerState == Player.PlayerState.flipping || player.currentPlayerState == Player.PlayerState.grinding)) {
					// Bounceable obstacles launch an airborne or grinding player while the landing
					// grace has run out. Grinding gets a plain jump, and airborne players get a
					// reflected bounce.
					obstacle.Bounce ();
					
					bool grindMode = player.currentPlayerState == Player.PlayerState.grinding;
					
					if (grindMode)
						Jump (rotateTrans.up * jumpStrength);
					
					else {
						// Reflection across world up flips the vertical part, so (8, −6) becomes
						// (8, 6). Both parts are then clamped to zero or more, scaled, and given
						// jumpStrength / 3 more on each axis. With jumpStrength 15 and scale 1,
						// that gives (13, 11).
						Vector3 bounceForce = Vector3.Reflect (thisRigidbody.velocity, Vector3.up);
						
						// clamp upwards, and scale with player acceleration
						bounceForce.y = Mathf.Max (bounceForce.y, 0);
						bounceForce.x = Mathf.Max (bounceForce.x, 0);
																	
						// scale with bounceScale property on surface
						bounceForce *= obstacle.bounceScale;
												
						bounceForce += (Vector3.up + Vector3.right) * jumpStrength / 3;
						
						thisRigidbody.velocity = bounceForce;
						
						preventLandingCollision = collisionDelay;
					}
					
					// Counted on every bounce, including grinding jumps. Landing sets it back to
					// zero.
					bounceCount ++;
				}
				
				else if(obstacle.smashable && player.sonicBoomActive) {
					// An active sonic boom smashes smashable obstacles instead of crashing, as
					// long as the bounce case didn't apply first.
					obstacle.Smash();
					Singleton<CameraScript>.Instance.Shake(0.4f, 0.3F);
				}
								
				// crash / smash
				else if (obstacle.crashable && !player.invincible && player.currentPlayerState != Player.PlayerState.falling && player.currentPlayerState != Player.PlayerState.sitting) {
					if (player.currentMovement == Player.Movement.Wingsuiting)
						player.ChangeMovement (Player.Movement.Snowboarding);
					
					// crash
					obstacle.Crash ();
					// An upward force makes Crash use the falling branch and throw the board.
					Crash (Vector3.up * 10);
					
					if (Singleton<GuiGameOver>.Instance != null)
						Singleton<GuiGameOver>.Instance.SetMessage (obstacle.crashMessageId);
				}
			}				
			#endregion
			
			// chasm checks
			else if (!aboveGrindRail && col.tag == "Chasm") {
				// turn off chasm trigger
				col.enabled = false;
				
				// The chasm trigger is disabled first, so its stay event can't count the same
				// chasm again.
				Singleton<StatsManager>.Instance.currentRun.chasmsFallenIn ++;
				Singleton<StatsManager>.Instance.statsProfile._chasmsFallenIn ++;
				
				bool rescued = false;
				// Rescue needs a remaining charge or disabled game over, plus a keypoint at the
				// current x. The player is moved 5 units past the chasm's end point, snapped to
				// terrain when found.
				if (preventChasmCrash) {
					int chasmIndex = TerrainManager.InKeypoint (thisTrans.position.x);
					if (chasmIndex != -1) {
						Keypoint chasmKeypoint = TerrainManager.keypoints.list [chasmIndex];
						
						Vector2 rescuePoint = chasmKeypoint.endPoint + Vector2.right * 5;
						TerrainInfo terrain = TerrainManager.GetTerrainBelowRay (rescuePoint);
						if (!terrain.found)
							terrain = TerrainManager.GetTerrainBelow (rescuePoint);
							
						if (terrain.found)
							rescuePoint = terrain.position;
											
						// A charge is spent only when the keypoint was found and the teleport
						// happens.
						chasmRescues --;
						rescued = true;
						
						player.TeleportToPoint (rescuePoint);
					}
					else
						Debug.LogError ("Keypoint not found - chasm rescue failed");
				}
				
				if (!rescued) {
					// Without a rescue, the run ends straight away, without calling Crash.
					Singleton<GameStateManager>.Instance.ChangeGameState (GameState.GameOver);
					
					if (Singleton<GuiGameOver>.Instance != null)
						Singleton<GuiGameOver>.Instance.SetMessage ("chasm");
				}
			}
			
			else if (col.tag == "Elder") {
				Crash (Vector3.up * 10);
				Singleton<AudioManager>.Instance.PlaySound ("Crash Rock", 1, thisTrans);
					
				if (Singleton<GuiGameOver>.Instance != null)
					Singleton<GuiGameOver>.Instance.SetMessage ("elder");
			}
		}
		
		// after state crash trigger - zoom camera into chasm
		if (col.tag == "Chasm" && !aboveGrindRail && !Singleton<DebugManager>.Instance.disableGameOver) {
			// Moves the camera's tracking point 30 units above the chasm trigger and stops
			// following the player, unless game over is disabled.
			Singleton<CameraScript>.Instance.trackingTrans.position = col.gameObject.transform.position + Vector3.up * 30;
			Singleton<CameraScript>.Instance.TrackPlayer (false, 3, Singleton<CameraScript>.Instance.CalculateFOV (Singleton<CameraScript>.Instance.chasmFov));
		}
	}
	
	// unity collider collision...
	void OnCollisionEnter2D (Collision2D col)
 	{
		// Enter and stay both run CollisionEvent, so a long contact keeps retrying the landing and
		// chasm checks.
		CollisionEvent (col);
	}
	
	void OnCollisionStay2D (Collision2D col)
 	{
		CollisionEvent (col);
	}
	
	public void CollisionEvent (Collision2D col)
	{
		// change from wingsuiter to board
		if (player.currentMovement == Player.Movement.Wingsuiting) {
			// Any contact while wingsuiting switches back to snowboarding and refreshes ground
			// info from 10 units above.
			player.ChangeMovement (Player.Movement.Snowboarding);
			player.terrainBelow = player.snowboard.GetTerrainBelow (thisTrans.position, player.terrainLayerMask, 10);
			player.colliderBelow = player.terrainBelow;
		}
		
		bool landed = false;
		
		// ignore landing & crash checks when ramp collisions are explicitly mentioned in design
		if (col.gameObject.tag == "Terrain" || col.gameObject.tag == "Ramp")
		{
			// Terrain or ramp contact lands an airborne player outside a chasm once the grace
			// period has passed. Boarding and sitting players are ignored.
			if (!player.inChasm && preventLandingCollision <= 0 && player.currentPlayerState != Player.PlayerState.boarding && player.currentPlayerState != Player.PlayerState.sitting) {
				Landing ();
				landed = true;
			}
		}

		// crash while falling in a chasm off its edge
		if (!landed && player.inChasm && preventLandingCollision <= 0 && player.currentPlayerState != Player.PlayerState.falling) {
			// Read before Crash changes the game state, so the chasm-edge message appears only for
			// the crash that ends the run.
			bool gameoverAlready = Singleton<GameStateManager>.Instance.currentGameState == GameState.GameOver;
			// Game over is held back when a rescue is available or the player is teleporting, but
			// the crash and board throw still happen.
			Crash (rotateTrans.up * 10, preventChasmCrash || player.teleporting);

			if (player.heightFromTerrain < -10)
				Singleton<AudioManager>.Instance.PlaySound ("CrashChasm");
			else
				Singleton<AudioManager>.Instance.PlaySound ("RockCrash", 1, thisTrans);

			if (!preventChasmCrash && !gameoverAlready && Singleton<GuiGameOver>.Instance != null)
				Singleton<GuiGameOver>.Instance.SetMessage ("chasmEdge");
		}
		
		// detect when about to fall off a chasm edge and apply a nudge force to improve chances of surviving (not at high speeds...)
		else if (!landed && player.inChasm && preventLandingCollision <= 0 && player.currentPlayerState == Player.PlayerState.falling && player.heightFromTerrain > -1) {
			// A falling player just below the terrain line is pushed left, back toward the edge.
			thisRigidbody.AddForce (Vector3.right * -nudgeStrength);
			Debug.Log (Time.frameCount + "Nudging");
		}

		// gameover screen
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.GameOver)
			Singleton<GuiGameOver>.Instance.nextButton.SetActive (true);
	}
}
