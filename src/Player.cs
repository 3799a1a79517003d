/*
 * Central player singleton that holds the current state and movement mode, routes input to
 * whichever of the snowboard or wingsuit components is active, and derives shared values those
 * components read: velocity, speedScale, playerAngle and smoothed vertical acceleration.
 * LateUpdate measures velocity, FixedUpdate averages the acceleration samples that measurement
 * produces, and Update drives the sonic boom sprite, chasm tracking, wingsuit charge from scarf
 * length and the surface material. Movement changes and the chasm rescue teleport run as
 * coroutines. The teleport flies the player along a tweened curve and then hands control back in
 * the boarding state.
 */
using UnityEngine;
using System.Collections;
using Memory;
using Options;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Player : Singleton<Player> {
public MinMaxFloat speedLimit {
  get { return Singleton<CharacterManager>.Instance.currentCharacterStats.speedLimit; }
}
public MinMaxFloat sonicBoomTime {
  get { return Singleton<CharacterManager>.Instance.currentCharacterStats.sonicBoomTime; }
}
public Vector3 sonicBoomPosition {
  get { return Singleton<CharacterManager>.Instance.currentCharacterStats.sonicBoomPosition; }
}
public Vector3 sonicBoomSize {
  get { return Singleton<CharacterManager>.Instance.currentCharacterStats.sonicBoomSize; }
}
public Vector3 sonicBoomWingsuitPosition {
  get { return Singleton<CharacterManager>.Instance.currentCharacterStats.sonicBoomWingsuitPosition; }
}
public Vector3 sonicBoomWingsuitSize {
  get { return Singleton<CharacterManager>.Instance.currentCharacterStats.sonicBoomWingsuitSize; }
}
public enum PlayerState {
  sitting,
  boarding,
  grinding,
  jumping,
  flipping,
  freefalling,
  falling,
  wingsuit,
  resetting
}
public enum Movement {
  Snowboarding,
  Wingsuiting,
}
  
public delegate void LandingCheckEvent(bool success);
public static LandingCheckEvent landingCheckEvent;
public delegate void JumpEvent();
public static JumpEvent jumpEvent;
public delegate void LandingEvent();
public static LandingEvent landingEvent;
public delegate void BoostEvent(int levelAdded);
public static BoostEvent boostEvent;

[Header("States")]
public Movement currentMovement;
public PlayerState currentPlayerState;
public SurfaceMaterial currentMaterial;
public bool invincible;

[Header("Movement Scripts")]
public MovementSnowboard snowboard;
public MovementWingsuit wingsuit;
public bool wingsuitAvailable;
public bool wingsuitCharged;

// PUBLIC
[HideInInspector] public Vector3 currentVelocity;
[HideInInspector] public float currentMagnitude;
/// <summary>
/// currentMagnitude mapped through speedLimit.Scale and clamped to [0, 1]; the wingsuit, sonic boom
/// and sounds read it.
/// </summary>
[HideInInspector] public float speedScale;

// PULSE EFFECT DURING TRICKS
public Pulse pulse;
public bool pulseDisabled;

// SHOCKWAVE EFFECT DURING HIGH SPEEDS
[HideInInspector] public float currentSonicBoomAlpha;
[HideInInspector] public bool sonicBoomActive;
/// <summary>
/// Counts down in Update; while it is above zero the boom sprite eases toward
/// currentSonicBoomAlpha.
/// </summary>
float sonicBoomTimer;
float shakeTimer;
float shakeScale;
/// <summary>
/// Width jitter target, picked again every shakeTimeStep seconds within plus or minus
/// shakeScaleRange.
/// </summary>
float shakeScaleTarget;

// PHYSICS LAYERS
public LayerMask terrainLayerMask;
public LayerMask grindLayerMask;

// IN CASE PLAYER NEEDS COMPLEX CALCULATIONS BASED ON THE TERRAIN
[System.NonSerialized] public TerrainInfo terrainBelow;
[System.NonSerialized] public TerrainInfo colliderBelow;
[System.NonSerialized] public bool inChasm;
[System.NonSerialized] public bool clearedChasm;
[System.NonSerialized] public bool jumpingOverChasm;
/// <summary>
/// terrainBelow.height, minus the mesh height when over a chasm.
/// </summary>
public float heightFromTerrain;

// for movement stuff
[HideInInspector] public float playerAngle;
[HideInInspector] public float currentHoverHeight;

// acceleration sampling
[HideInInspector] public int accelSampleIndex;
[HideInInspector] public float targetAccelY;
[HideInInspector] public float currentAccelY;

float sampledAccelY;
float previousVelocityY;

/// <summary>
/// Seven slots for a count of six: FixedUpdate writes slots 1 to 6, then sums all seven and divides
/// by six.
/// </summary>
float[] accelSamples = new float[7];
int accelSampleCount = 6;
/// <summary>
/// Rate used when acceleration rises; falling uses half of it.
/// </summary>
float accelLerpSpeed = 8;

// TEMP
[System.NonSerialized] public bool teleporting;
public AnimationCurve teleportEaseCurve;

// CUSTOM
public GameObject boardObj;
public SpriteInstance sonicBoomSprite;
public Transform sonicBoomTrans;
public Color wingsuitGlowColor;
public Color chasmRescueColor;

// INTERNAL
public Transform thisTrans;
public Transform rotateTrans;
Collider2D thisCollider;
Rigidbody2D thisRigidbody;
Transform boardTrans;
Rigidbody2D boardRigid;

PlayerColor.ColorRequest wingsuitColorRequest;
PlayerColor.ColorRequest chasmRescueColorRequest;

/// <summary>
/// Set when a wingsuit flight scores its trick event; cleared on the first landing while
/// wingsuitGrinded is still false.
/// </summary>
bool wingsuitSessionActive;
public bool wingsuitTrickLock;
public bool wingsuitGrinded;

private Vector3 lastKnownVelocity;

[Header("Wingsuit")]
public float wingsuitActivationLength = 1;
public float wingsuitWarningLength = 0.6f;
public float wingsuitDeactivationLength = 0.5f;
public float wingsuitScarfDepletionSpeed = 1;
public float wingsuitWarningFlashScale = 1;
public float wingsuitWarningFlashSpeed = 0.5f;
float wingsuitWarningFlashTimer = 1;
public MinMaxFloat sonicBoomAlpha = new MinMaxFloat(0.5f, 0.8f);
public float shakeScaleRange = 0.15f;
public float shakeTimeStep = 0.02f;
public float shakeLerpSpeed = 100;

[HideInInspector]public Vector3 currentPosition = Vector3.zero;
[HideInInspector]public Vector3 previousPosition = Vector3.zero;

public bool debugRays = true;

void Awake () {
  thisTrans = transform;
  thisRigidbody = rigidbody2D;
  boardTrans = boardObj.transform;
  boardRigid = boardObj.rigidbody2D;
  thisCollider = rotateTrans.collider2D;

  // Seeding both with the same position makes the first CalculateVelocity skip, rather than
  // dividing a jump from the origin by deltaTime.
  currentPosition = thisTrans.position;
  previousPosition = currentPosition;

  wingsuitColorRequest = Singleton<PlayerColor>.Instance.MakeRequest(gameObject, 4);
  if (wingsuitColorRequest != null) wingsuitColorRequest.color = wingsuitGlowColor;

  chasmRescueColorRequest = Singleton<PlayerColor>.Instance.MakeRequest(rotateTrans.gameObject, 5);
  if (chasmRescueColorRequest != null) chasmRescueColorRequest.color = chasmRescueColor;
}

void Update () {

  if (Time.timeScale <= 0) return;

  // SONIC BOOM EFFECT
  if (sonicBoomTimer > 0) {
    sonicBoomTimer -= Time.deltaTime;
    if (currentPlayerState == PlayerState.boarding || currentPlayerState == PlayerState.grinding || currentPlayerState == PlayerState.wingsuit) {
      // During an active boom, riding, grinding and wingsuit states ease toward the target alpha
      // at rate 5, and any other state fades at rate 10.
      sonicBoomSprite.SetAlpha(Mathf.Lerp(sonicBoomSprite.colorTint.a, currentSonicBoomAlpha, Time.deltaTime * 5));
    } else {
      sonicBoomSprite.SetAlpha(Mathf.Lerp(sonicBoomSprite.colorTint.a, 0, Time.deltaTime * 10));
    }
  } else if (currentPlayerState == PlayerState.boarding || currentPlayerState == PlayerState.grinding) {
    // Once the timer runs out, riding states fade more slowly (rate 4) than the rest (rate 10).
    sonicBoomSprite.SetAlpha(Mathf.Lerp(sonicBoomSprite.colorTint.a, 0, Time.deltaTime * 4));
  } else {
    sonicBoomSprite.SetAlpha(Mathf.Lerp(sonicBoomSprite.colorTint.a, 0, Time.deltaTime * 10));
  }

  // Shake and placement run only while the sprite has any alpha.
  if (sonicBoomSprite.colorTint.a > 0) {
    shakeTimer -= Time.deltaTime;
    if (shakeTimer <= 0) {
      shakeTimer = shakeTimeStep;
      shakeScaleTarget = Random.Range(-shakeScaleRange, shakeScaleRange);
    }
    shakeScale = Mathf.Lerp(shakeScale, shakeScaleTarget, Time.deltaTime * shakeLerpSpeed);
    if (currentPlayerState == PlayerState.wingsuit) {
      sonicBoomTrans.localPosition = sonicBoomWingsuitPosition;
      sonicBoomTrans.localScale = sonicBoomWingsuitSize + Vector3.right * shakeScale;
    } else {
      sonicBoomTrans.localPosition = sonicBoomPosition;
      sonicBoomTrans.localScale = sonicBoomSize + Vector3.right * shakeScale;
    }
  }

  // Matches the 0.1 floor that SonicBoom sets, so a fresh boom counts as active at once.
  sonicBoomActive = sonicBoomSprite.colorTint.a >= 0.1f;

  // IN CHASM TRACKER
  inChasm = TerrainManager.InChasm(terrainBelow.position.x, 0);
  heightFromTerrain = terrainBelow.height - (inChasm ? Singleton<MeshGenerator>.Instance.meshHeight : 0);

  if (inChasm) {
    jumpingOverChasm = true;
  } else if (jumpingOverChasm && currentPlayerState != PlayerState.resetting) {
    jumpingOverChasm = false;
    clearedChasm = true;
    Singleton<ScoreManager>.Instance.TriggerScoreEvent("chasmJump", false);
  }

  // WINGSUIT CHARGING
  if (Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay) {
    // Scarf length drives the charge. At the defaults the wingsuit charges at 1 or more, warns at
    // 0.6 or less and drops back to snowboarding at 0.5 or less.
    float perc = Singleton<PlayerScarfs>.Instance.scarfLengthScale;

    if (wingsuitAvailable && !wingsuitCharged && perc >= wingsuitActivationLength) {
      wingsuitCharged = true;
    } else if (wingsuitAvailable && wingsuitCharged && perc <= wingsuitDeactivationLength && currentVelocity.x > 0) {
      wingsuitCharged = false;
      ChangeMovement(Movement.Snowboarding);
      // Clearing the lock lets the next wingsuit activation score its trick event again.
      wingsuitTrickLock = false;
    }

    if (wingsuitCharged && perc <= wingsuitWarningLength) {
      wingsuitWarningFlashTimer += Time.deltaTime;
      // PingPong divided by the flash speed gives a 0-to-1 triangle wave; with speed 0.5, one full
      // cycle takes 1 s.
      wingsuitWarningFlashScale = Mathf.PingPong(wingsuitWarningFlashTimer, wingsuitWarningFlashSpeed) / wingsuitWarningFlashSpeed;
    } else {
      // PingPong(0.5, 0.5) / 0.5 is 1, so a new warning starts at full brightness instead of
      // jumping.
      wingsuitWarningFlashTimer = wingsuitWarningFlashSpeed;
      wingsuitWarningFlashScale = Mathf.Lerp(wingsuitWarningFlashScale, 1, Time.deltaTime * 5);
    }
  } else {
    // Outside gameplay the charge is cleared, but the movement mode is left as it is.
    wingsuitCharged = false;
  }

  wingsuitColorRequest.scale = wingsuitCharged ? 1 : 0;
  Singleton<PlayerColor>.Instance.globalScale = wingsuitWarningFlashScale;

  // DETERMINE CURRENT MATERIAL
  DetermineSurfaceMaterial();

  // LOG THE TYPE OF TERRAIN LOGGED
  Singleton<CharacterManager>.Instance.currentCharacterScript.sprites.LogTerrain(terrainBelow);

  if (wingsuitSessionActive) {
    // Landing on the board or a rail ends the session only while wingsuitGrinded is still false.
    if (currentPlayerState == PlayerState.boarding || currentPlayerState == PlayerState.grinding) {
      if (!wingsuitGrinded) {
        wingsuitSessionActive = false;
        wingsuitGrinded = true;
      }
    }
  }
}

void LateUpdate () {
  CalculateVelocity();
  // Recomputed after the frame's movement so readers see the final rotation.
  playerAngle = 360 - rotateTrans.localEulerAngles.z;
}

void FixedUpdate () {
  playerAngle = 360 - rotateTrans.localEulerAngles.z;

  // The index advances before the write, so slot 0 keeps its initial zero.
  accelSampleIndex += 1;
  accelSamples[accelSampleIndex] = sampledAccelY;

  if (accelSampleIndex >= accelSampleCount) {
    float total = 0;
    for (int i = 0; i <= accelSampleCount; i++) {
      total += accelSamples[i];
    }
    // Average plus 1, clamped to [-40, 40], then divided by 80 into [-0.5, 0.5]. A sum of 114
    // gives 19, then 20, then 0.25.
    targetAccelY = Mathf.Clamp(total / accelSampleCount + 1, -40, 40) / 80;
    accelSampleIndex = 0;
  }
}

public void TouchDown () {
  if (currentMovement == Movement.Snowboarding) {
    snowboard.TouchDown();
  } else if (currentMovement == Movement.Wingsuiting) {
    wingsuit.TouchDown();
  }
}

public void TouchUp () {
  if (currentMovement == Movement.Snowboarding) {
    snowboard.TouchUp();
  } else if (currentMovement == Movement.Wingsuiting) {
    wingsuit.TouchUp();
  }
}

public void Touching (bool touching) {
  if (currentMovement == Movement.Snowboarding) {
    snowboard.Touching(touching);
  } else if (currentMovement == Movement.Wingsuiting) {
    wingsuit.Touching(touching);
  }
}

public void DetermineSurfaceMaterial () {
  // Ice only when off ramps and x lies inside the current ice zone.
  bool IsIce = 
    !snowboard.onRamp && 
    IceZone.count > 0 && 
    thisTrans.position.x >= IceZone.current.min && 
    thisTrans.position.x <= IceZone.current.max;
	
  // Order is priority and the first match wins. A wingsuit within 5 units of non-ice terrain
  // counts as snow even with a dynamic body, while any other dynamic body means None.
  if (currentPlayerState == PlayerState.wingsuit && !IsIce && terrainBelow.height < 5.0f) { // We're wingsuiting
     currentMaterial = SurfaceMaterial.Snow;
  } else if (thisRigidbody.isKinematic == false) {
    currentMaterial = SurfaceMaterial.None;
  } else if (!invincible && currentPlayerState == PlayerState.boarding && IsIce) {
    currentMaterial = SurfaceMaterial.Ice;
  } else if (!invincible && currentPlayerState == PlayerState.boarding) {
    currentMaterial = SurfaceMaterial.Snow;
  } else if (currentPlayerState == PlayerState.grinding && snowboard.colliderBelow.obj != null && snowboard.colliderBelow.obj.CompareTag("Roof")) {
    currentMaterial = SurfaceMaterial.Slate;
  } else if (currentPlayerState == PlayerState.grinding) {
  	currentMaterial = SurfaceMaterial.Metal;
  } else {
    currentMaterial = SurfaceMaterial.None;
  }
}

public void ChangeMovement (Movement newMovement) {
  // Each call starts a separate coroutine; a request for the current mode ends at once.
  StartCoroutine(ChangeMovementIE(newMovement));
}

IEnumerator ChangeMovementIE (Movement newMovement) {
  if (newMovement == currentMovement) yield break;

  switch (newMovement) {
    case Movement.Snowboarding:
      snowboard.enabled = true;
      wingsuit.enabled = false;
      this.Pulse(10, 0, 0, 1, 0.2f);
      snowboard.ChangePlayerState(PlayerState.jumping);
      break;

    case Movement.Wingsuiting:
      if (currentPlayerState == PlayerState.boarding || currentPlayerState == PlayerState.grinding) {
        // From the ground it jumps first and waits 0.2 s before the wingsuit takes over.
        snowboard.Jump(rotateTrans.up * snowboard.jumpStrength, PlayerState.jumping);
        yield return new WaitForSeconds(0.2f);
      } else {
        // Airborne switches still wait one frame.
        yield return null;
      }

      currentPlayerState = PlayerState.wingsuit;
      snowboard.enabled = false;
      wingsuit.enabled = true;
      // The board spawns one unit along the player's down axis, spinning at -400, with 70% of the
      // player's velocity.
      ThrowBoard(Vector3.zero, -40, true, rotateTrans.up * -1);
      Utilities.RotateToFaceDirection(rotateTrans, currentVelocity, 0, 0, false);
      this.Pulse(0, 10, 1, 0, 0.3f);
      Singleton<AudioManager>.Instance.PlaySound("WingsuitFill", 1, thisTrans, 0);

      // The trick scores once per session; only the automatic deactivation in Update clears the
      // lock.
      if (!wingsuitSessionActive && !wingsuitTrickLock) {
        wingsuitSessionActive = true;
        wingsuitTrickLock = true;
        Singleton<ScoreManager>.Instance.TriggerScoreEvent("wingsuit", false);
      }
      break;
  }
  // Set last, after any wait, so input keeps going to the snowboard until the wingsuit is enabled.
  currentMovement = newMovement;
}

public void ToggleWingsuit () {
  if (currentMovement != Movement.Wingsuiting) {
    ChangeMovement(Movement.Wingsuiting);
  } else if (currentVelocity.x > 0) {
    ChangeMovement(Movement.Snowboarding);
  }
}

void CalculateVelocity () {
  currentPosition = thisTrans.position;

  // Paused frames and frames without movement keep the previous velocity and speedScale.
  if (Time.timeScale > 0 && currentPosition != previousPosition) {

    // calculate velocity based on position change
    if (thisRigidbody.isKinematic) {
      currentVelocity = (currentPosition - previousPosition) / Time.deltaTime;
    } else {
      currentVelocity = thisRigidbody.velocity;
    }
    currentMagnitude = currentVelocity.magnitude;

    // if position recorded was invalid
    if (float.IsNaN(currentMagnitude)) {
      currentVelocity = lastKnownVelocity;
      currentMagnitude = currentVelocity.magnitude;
    } else {
      // Per-frame vertical acceleration; FixedUpdate stores the latest value into the sample
      // buffer.
      sampledAccelY = (currentVelocity.y - previousVelocityY) / Time.deltaTime;
      previousVelocityY = currentVelocity.y;
      lastKnownVelocity = currentVelocity;
    }
	
    // calculate acceleration
    float lerpSpeed = (targetAccelY > currentAccelY) ? accelLerpSpeed : accelLerpSpeed / 2;
    currentAccelY = Mathf.Lerp(currentAccelY, targetAccelY, Time.deltaTime * lerpSpeed);


    speedScale = speedLimit.Scale(currentMagnitude);
    // Uses the same speed mapping, but this value is not clamped here.
    snowboard.boostScale = speedLimit.Scale(snowboard.boostSpeed);

    if (speedScale < 0) {
      speedScale = 0;
    } else if (speedScale > 1) {
      speedScale = 1;
    }
  }
  // Updated on every call, paused ones included, so the first frame after a pause measures from
  // where the pause left off.
  previousPosition = currentPosition;
}

public void Pulse (float sizeStart, float sizeEnd, float opacityStart, float opacityEnd, float speed) {
  if (!pulseDisabled) {
    pulse.ChangeAndPlay(sizeStart, sizeEnd, opacityStart, opacityEnd, speed);
  }
}

public void SonicBoom (float scale) {
  // scale is passed to Lerp on the character's boom time range and on this component's alpha
  // range.
  sonicBoomTimer = sonicBoomTime.Lerp(scale);
  currentSonicBoomAlpha = sonicBoomAlpha.Lerp(scale);
  // Raising alpha to 0.1 makes sonicBoomActive true and starts the shake on the next Update.
  if (sonicBoomSprite.colorTint.a < 0.1f) {
    sonicBoomSprite.colorTint.a = 0.1f;
  }
}

public void SetSonicBoom (float alpha, float time = 0.1f) {
  // Sets the values directly without the ranges; the wingsuit calls this every frame to keep the
  // boom up.
  sonicBoomTimer = time;
  currentSonicBoomAlpha = alpha;
}

public void ThrowBoard (Vector3 strength, float torque, bool inherit = false, Vector3 startOffset = default(Vector3)) {
  // Keeps the board's own z, and startOffset shifts it from the player position.
  boardTrans.position = new Vector3(currentPosition.x, currentPosition.y, boardTrans.position.z) + startOffset;
  boardTrans.rotation = rotateTrans.rotation;
  boardRigid.isKinematic = false;
  boardObj.SetActive(true);
  // Torque is multiplied by 10, so the wingsuit's -40 spins at -400.
  boardRigid.angularVelocity = torque * 10;
  if (inherit) {
    // For example, currentVelocity (20, 5) adds (14, 3.5) to strength.
    strength += currentVelocity * 0.7f;
  }
  boardRigid.velocity = strength;
}

public void TeleportToPoint (Vector3 targetPoint) {
  // Blocks a second teleport while one is running.
  if (!teleporting) {
    StartCoroutine(BeginTeleport(targetPoint));
  }
}

IEnumerator BeginTeleport (Vector3 targetPoint) {
  teleporting = true;
  // A rescue costs the current chain score.
  Singleton<ScoreManager>.Instance.LoseChainScore();

  chasmRescueColorRequest.scale = 1f;

  // Waits one second of Time.time with the rescue colour shown before anything moves; while
  // timeScale is 0, Time.time stands still, so a pause stretches the wait.
  float timer = Time.time + 1;
  while (Time.time < timer) {
    yield return null;
  }
  
  
  if (currentMovement == Movement.Wingsuiting) {
    ChangeMovement(Movement.Snowboarding);
  }

  // Collider off so the flight path ignores the terrain.
  thisCollider.enabled = false;
  snowboard.ChangePlayerState(PlayerState.jumping);
  Singleton<CameraScript>.Instance.TrackPlayer(true, 2, 0, true);
  Vector3 startPos = thisTrans.position;
  Vector3 targetPos = targetPoint + Vector3.up*2;
  Vector3 startHandle;
  if (inChasm) {
    int keypointIndex = TerrainManager.InKeypoint(thisTrans.position.x);
    var chasmKeypoint = TerrainManager.keypoints.list[keypointIndex];
    // Vector2 math assigned to a Vector3, so z is 0; the handle sits 10 units above the keypoint
    // position minus half its size.
    startHandle = chasmKeypoint.position - chasmKeypoint.size/2 + Vector2.up* 10;
  } else {
    startHandle = startPos + Vector3.up * 10;
  }
  // Bezier path of start, a handle 10 units above the target, the start handle, then the target
  // raised 2 units, taking 2 s on teleportEaseCurve.
  LeanTween.move(gameObject, new Vector3[]{startPos, targetPos + Vector3.up*10, startHandle, targetPos}, 2)
    .setEase(teleportEaseCurve)
    .setOnComplete(TeleportComplete)
    .setOnUpdate(TeleportUpdate);
  Singleton<AudioManager>.Instance.PlaySound("HoverJump", 1, thisTrans, 0);
}

void TeleportUpdate (float value) {
  // Forcing resetting on every step keeps Update from scoring the chasm exit mid-flight.
  currentPlayerState = PlayerState.resetting;
  // Eases the rotation back upright over the flight.
  rotateTrans.rotation = Quaternion.Lerp(rotateTrans.rotation, Quaternion.identity, Time.deltaTime * 2);
}

public void TeleportComplete () {
  Singleton<AudioManager>.Instance.PlaySound("HoverLand", 1, thisTrans, 0);
  teleporting = false;
  jumpingOverChasm = false;
  clearedChasm = false;
  thisCollider.enabled = true;
  snowboard.preventJump = true;
  chasmRescueColorRequest.scale = 0f;
  // Zero velocity and the minimum custom speed restart the ride at the bottom of the speed range.
  thisRigidbody.velocity = Vector3.zero;
  snowboard.customPlayerSpeed = speedLimit.min;
  currentPosition = thisTrans.position;
  snowboard.ChangePlayerState(PlayerState.boarding);

  // The tutorial is told only when it is active.
  if (Singleton<TutorialManager>.Instance.tutorialActive) {
    Singleton<TutorialManager>.Instance.TeleportComplete();
  }
}
}
