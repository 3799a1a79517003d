/*
 * Runs the wingsuit flight mode on the player's Rigidbody2D while this component is enabled.
 * Enabling hands the body to physics with its own drag and shows the current character's wingsuit
 * visuals; disabling hides them and silences the effects. Each frame it pushes the player forward,
 * sizes the poncho from the turn speed, keeps the sonic boom alive at high speed, samples the
 * terrain below and scores proximity, distance, loops and archways. Player forwards input to
 * TouchDown, TouchUp and Touching, and Touching both bends the velocity and ramps the turn speed
 * that Update reads for the poncho.
 */
using UnityEngine;
using Options;

public class MovementWingsuit : MonoBehaviour {
public ScarfCustomLine[] wingsuitScarfs {
  get { return Singleton<CharacterManager>.Instance.currentCharacterScript.wingsuitScarfs; }
}
public ParticleSystem wingsuitParticles {
  get { return Singleton<CharacterManager>.Instance.currentCharacterScript.wingsuitParticles; }
}
public LoopingSound wingsuitSound {
  get { return Singleton<CharacterManager>.Instance.currentCharacterScript.wingsuitSound; }
}
public float drag = 0.3f;
public float constantForwardSpeed = 2;
public float rotateSpeed = 300;
public float rotateAccel = 10;
public float legRotateSpeed = 4;
public float ponchoInflateSize = 1f;
public float ponchoInflateSpeed = 5;
/// <summary>
/// World x distance between proximity and distance checks; the stats receive this value cast to
/// int, so 2.7 adds 2 per check.
/// </summary>
public float proximityCheckInterval;

/// <summary>
/// Ramps toward rotateSpeed while steering and drops to 0 otherwise; Update reads it to inflate the
/// poncho.
/// </summary>
private float currentRotateSpeed;
private Quaternion legRotation;
private Vector3 newVelocity;
private float nextProximityCheck;

public GameObject spriteObject;
public Transform torsoTrans;
public StatValue loopStat;
public StatValue distanceStat;
public StatValue proximityDistanceStat;
public StatValue archwayStat;

/// <summary>
/// Loop detector stage: 0 waits for playerAngle in (180, 200), 1 waits for (160, 180) where the
/// loop scores, and 2 waits for (70, 90) to rearm.
/// </summary>
private int flipCheck = 0;
private Transform thisTrans;
private Transform rotateTrans;
private Rigidbody2D thisRigidbody;
private Player player;
private ScoreEvent proximityScoreEvent;

private void Awake () {
  player = Singleton<Player>.Instance;
  rotateTrans = player.rotateTrans;
  thisTrans = transform;
  thisRigidbody = rigidbody2D;
  proximityScoreEvent = Singleton<ScoreManager>.Instance.GetEvent("wingsuitProx");
}

private void OnEnable () {
  Singleton<CharacterManager>.Instance.currentCharacterScript.EnableWingsuit(true);
  thisRigidbody.isKinematic = false;
  thisRigidbody.drag = drag;
  for (int i = 0; i < wingsuitScarfs.Length; i++) {
    wingsuitScarfs[i].segmentLength = 0;
    wingsuitScarfs[i].segmentLengthModifier = 0;
    wingsuitScarfs[i].AnimateLength(0,1,2);
  }
}

private void OnDisable () {
  Singleton<CharacterManager>.Instance.currentCharacterScript.EnableWingsuit(false);
  if (wingsuitParticles != null) wingsuitParticles.Stop();
  if (wingsuitSound != null) {
    wingsuitSound.playing = false;
    wingsuitSound.UpdateSounds(1,1);
  }
}

private void Update () {
  if (Time.timeScale <= 0) {
    return;
  }

  thisRigidbody.velocity += Vector2.right * constantForwardSpeed * Time.deltaTime;

  // INFLATE PONCHO
  if (Singleton<CharacterManager>.Instance.currentCharacterScript.wingsuitInflate != null) {
	
    Vector3 scale = torsoTrans.localScale;
    // Turn ratio times speed scale: currentRotateSpeed 150 of 300 at speedScale 1 gives 0.5, and
    // with ponchoInflateSize 1 the next line makes 1.5.
    float rotateScale = (currentRotateSpeed / rotateSpeed) * player.speedScale;

    rotateScale = 1 + (ponchoInflateSize * rotateScale);

    // Mathf.Lerp clamps t to 1, so at the default ponchoInflateSpeed of 5 the height goes straight
    // to the target; x and z are copied from the torso scale.
    scale.y = Mathf.Lerp(scale.y, rotateScale, ponchoInflateSpeed);

    Singleton<CharacterManager>.Instance.currentCharacterScript.wingsuitInflate.localScale = scale;
  }
  // Only speed above half the limit shows the boom: speedScale 0.8 gives alpha 0.3, and 0.5 or
  // below gives 0. The 0.1 s timer is refreshed every frame, so the boom fades soon after the
  // wingsuit stops.
  player.SetSonicBoom(player.speedScale > 0.5f ? (player.speedScale - 0.5f) : 0, 0.1f);

  // ROTATE PLAYER
  Utilities.RotateToFaceDirection(rotateTrans, thisRigidbody.velocity, 10, 0, true);

  // SET TERRAIN TO BE BELOW WHATEVER PLAYER IS FLYING OVER
  player.terrainBelow = player.snowboard.GetTerrainBelow(thisTrans.position, player.terrainLayerMask, 10);
  player.colliderBelow = player.terrainBelow;

  if (thisTrans.position.x > nextProximityCheck) {
    // Schedules from the current x, giving one check per interval of forward travel and none while
    // moving left.
    nextProximityCheck = thisTrans.position.x + proximityCheckInterval;

    // Proximity scores only within 5 units of the terrain while a chain is running; distance
    // counts either way.
    if (player.terrainBelow.height < 5 && Singleton<ScoreManager>.Instance.currentChainMultiplier > 0) {
      Singleton<ScoreManager>.Instance.IncrementScoreEvent(proximityScoreEvent);
      proximityDistanceStat.Add((int)proximityCheckInterval);
    }
    distanceStat.Add((int)proximityCheckInterval);
  }

  // CHECK FOR LOOPING
  if (player.playerAngle < 200 && player.playerAngle > 180 && flipCheck == 0) {
    flipCheck = 1;
  } else if (player.playerAngle < 180 && player.playerAngle > 160 && flipCheck == 1) {
    flipCheck = 2;
    Singleton<ScoreManager>.Instance.TriggerScoreEvent("wingsuitLoop", false);
    loopStat.Add(1);
  } else if (player.playerAngle < 90 && player.playerAngle > 70 && flipCheck == 2) {
    flipCheck = 0;
  }
}

public void TouchDown () {
  // Plays the fill sound with a speed-based value that never goes below 0.5.
  Singleton<AudioManager>.Instance.PlaySound("WingsuitFill", Mathf.Max(0.5f, player.speedScale), thisTrans, 0);
}

public void TouchUp () {
  if (wingsuitParticles != null) wingsuitParticles.Stop();
}

public void Touching (bool touching) {
  // Steering also applies without touch while playerAngle is in (90, 270], so the turn carries on
  // through that half.
  if (touching || (player.playerAngle > 90 && player.playerAngle <= 270)) {
  	
    newVelocity = thisRigidbody.velocity;
    // Frame-based ease: at rotateAccel 10 and 60 fps, each frame closes about a sixth of the gap
    // to rotateSpeed.
    currentRotateSpeed = Mathf.Lerp(currentRotateSpeed, rotateSpeed, Time.deltaTime * rotateAccel);
    // Rotates the velocity about z, counterclockwise for positive angles, keeping its length. The
    // rate is scaled from half at speedScale 0 to full at speedScale 1.
    newVelocity = Quaternion.AngleAxis(Time.deltaTime * currentRotateSpeed * (0.5f + (player.speedScale / 2)), Vector3.forward) * newVelocity;

    thisRigidbody.velocity = newVelocity;
    
  } else {
    // Resets so the next steer starts slowly and the poncho deflates.
    currentRotateSpeed = 0;
  }

  if (touching) {
    if (wingsuitParticles != null && !wingsuitParticles.isPlaying) wingsuitParticles.Play();
  }

  if (wingsuitSound != null) {
    // The flag changes only on transitions, while UpdateSounds runs on every call.
    if (touching && wingsuitSound.playing == false) {
      wingsuitSound.playing = true;
    } else if (!touching && wingsuitSound.playing == true) {
      wingsuitSound.playing = false;
    }
    wingsuitSound.UpdateSounds(1,1);
  }
}

private void OnTriggerEnter2D (Collider2D col) {
  // Unity sends trigger messages to disabled behaviours as well, so this keeps archways from
  // scoring while snowboarding.
  if (!enabled) return;
	
  if (col.CompareTag("GrindArch")) {
    // Turning the arch collider off makes each archway count once.
    col.enabled = false;
    Singleton<ScoreManager>.Instance.TriggerScoreEvent("wingsuitArch", false);
    archwayStat.Add(1);
  }
}
}
