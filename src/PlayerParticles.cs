/*
 * Drives surface-dependent snow particle trails and sounds for the player. Each frame, the first
 * trail whose material matches the player's surface and whose conditions pass emits particles. Its
 * size, lifetime, speed and gravity scale with player speed and closeness to the ground, and its
 * looping sound plays; every other trail is silenced. While enabled, it listens to Player's static
 * events: failed landings burst crash particles, and landings and jumps play the matched trail's
 * one-shot sounds. In wingsuit mode, the trail anchor is moved onto the ground below the player.
 */
using UnityEngine;

public class PlayerParticles : MonoBehaviour
{
	[System.Serializable]
	public class ParticleTrail
	{
		public string name;
		public SurfaceMaterial material;
		public Condition[] conditions;
		public ParticleSystem particleSystem;

		public float emissionRate;

		public MinRangeFloat startSize;
		public MinRangeFloat startLifetime;
		public MinRangeFloat startSpeed;
		public MinRangeFloat gravityModifier;

		public LoopingSound loopingSound;

		public string jumpSound;
		public string landSound;
		/// <summary>
		/// A hold-off in seconds, set to 0.05 whenever a trail is muted, so it cannot resume
		/// emitting on the very next frame.
		/// </summary>
		[HideInInspector] public float wait;
	}
	[Range(0, 1)] public float emissionRateScale;

	public ParticleTrail[] trails;
	public ParticleSystem crashParticles;
	public float crashEmissionRate;
	public Transform snowTrailTrans;
	

	
	private Player player;
	private Transform playerTrans;
	private bool followingGround;

	/// <summary>
	/// Particle systems are left playing at zero emission, so Update only has to change
	/// emissionRate to start or stop a trail.
	/// </summary>
	private void Start()
	{
		player = Singleton<Player>.Instance;
		playerTrans = player.transform;

		for (int i = 0; i < trails.Length; i++)
		{
			if (trails[i].particleSystem != null)
			{
				trails[i].particleSystem.emissionRate = 0;
				if(!trails[i].particleSystem.isPlaying)
					trails[i].particleSystem.Play();
			}
		}
	}
	
	private void OnEnable()
	{
		// These events are static, so the matching removals in OnDisable keep a disabled component
		// from still being called.
		Player.landingCheckEvent += LandingCheck;
		Player.landingEvent += Landing;
		Player.jumpEvent += Jump;
	}

	private void OnDisable()
	{
		Player.landingCheckEvent -= LandingCheck;
		Player.landingEvent -= Landing;
		Player.jumpEvent -= Jump;
	}

	void Update()
	{
		// Gives 1 at ground level, falling linearly to 0 at height 5. A height of 2 gives 0.6, and
		// any height of 5 or more gives 0.
		float terrainHeightScale = player.terrainBelow.height < 5 ? (5 - player.terrainBelow.height) / 5 : 0;

		if (player.currentPlayerState == Player.PlayerState.wingsuit &&
			player.inChasm == false)
		{
			// Places the anchor 0.1 below the terrain point under the player. When wingsuit mode
			// ends, the else branch snaps the anchor back to its parent and mutes all trails with
			// the hold-off.
			snowTrailTrans.position = player.thisTrans.position - ( Vector3.up) *
				(player.terrainBelow.height + 0.1f);
			followingGround = true;
		}
		else if (followingGround){
			snowTrailTrans.localPosition = Vector3.zero;
			followingGround = false;

			for (int i = 0; i < trails.Length; i++)
			{
				if (trails[i].particleSystem != null)
				{
					trails[i].particleSystem.emissionRate = 0;
					trails[i].wait = 0.05f;
				}
			}
		}

		// done limits emission to the first matching trail, so array order sets priority between
		// trails that share a material.
		bool done = false;
		for (int i = 0; i < trails.Length; i++)
		{
			if (done == false && player.currentMaterial == trails[i].material && Condition.ConditionsMet(trails[i].conditions))
			{
				done = true;

				if (trails[i].particleSystem != null)
				{
					if (trails[i].wait > 0)
					{
						trails[i].wait -= Time.deltaTime;
						// continue also skips this trail's looping sound update for the frame.
						continue;
					}
					trails[i].particleSystem.emissionRate = trails[i].emissionRate * emissionRateScale;


					// With speedScale 0.8 and height 2, all four ranges lerp at t = 0.48.
					trails[i].particleSystem.startSize = trails[i].startSize.Lerp(player.speedScale * terrainHeightScale);
					trails[i].particleSystem.startLifetime = trails[i].startLifetime.Lerp(player.speedScale * terrainHeightScale);
					trails[i].particleSystem.startSpeed = trails[i].startSpeed.Lerp(player.speedScale * terrainHeightScale);
					trails[i].particleSystem.gravityModifier = trails[i].gravityModifier.Lerp(player.speedScale * terrainHeightScale);

				}
				
				if (trails[i].loopingSound != null)
				{
					trails[i].loopingSound.playing = true;
					trails[i].loopingSound.UpdateSounds(player.currentAccelY + 0.5f, player.speedScale);
				}
			}
			else
			{
				if (trails[i].particleSystem != null)
				{
					trails[i].particleSystem.emissionRate = 0;
					trails[i].wait = 0.05f;
				}

				if (trails[i].loopingSound != null)
				{
					trails[i].loopingSound.playing = false;
					// Muted trails still get UpdateSounds with the same inputs; only the playing
					// flag differs.
					trails[i].loopingSound.UpdateSounds(player.currentAccelY + 0.5f, player.speedScale);
				}
			}
		}
	}
	
	private void LandingCheck(bool success)
	{
		// The crash burst fires only on a failed landing, and never while the player is
		// invincible.
		if(success == false && player.invincible == false)
		{
			crashParticles.emissionRate = crashEmissionRate * emissionRateScale;
			crashParticles.Play();
		}
	}
	
	private void Landing()
	{
		// Repeats Update's matching so the one-shot comes from the same trail that is emitting. An
		// empty sound name plays nothing. Jump does the same.
		bool done = false;
		for (int i = 0; i < trails.Length; i++)
		{
			if (done == false && player.currentMaterial == trails[i].material && Condition.ConditionsMet(trails[i].conditions))
			{
				done = true;
				
				if (trails[i].landSound.Length > 0)
					Singleton<AudioManager>.Instance.PlaySound(trails[i].landSound, 1, playerTrans, 0);
			}
		}
	}

	private void Jump()
	{
		bool done = false;
		for (int i = 0; i < trails.Length; i++)
		{
			if (done == false && player.currentMaterial == trails[i].material && Condition.ConditionsMet(trails[i].conditions))
			{
				done = true;
				
				if (trails[i].jumpSound.Length > 0)
					Singleton<AudioManager>.Instance.PlaySound(trails[i].jumpSound, 1, playerTrans, 0);
			}
		}
	}
}
