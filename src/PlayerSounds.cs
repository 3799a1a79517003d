/*
 * Plays surface-dependent looping sounds and one-shot jump and landing sounds. Each unpaused
 * frame, every entry whose material matches the player's current surface is set playing and the
 * rest are stopped. All entries are updated with the player's vertical acceleration and speed
 * scale. Landing and jump events from Player play the matching entry's sound through AudioManager.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
	[System.Serializable]
	public class SurfaceSound
	{
		public string name;
		public SurfaceMaterial material;
		public LoopingSound loopingSound;
		public string jumpSound;
		public string landSound;
	}
	
	[Range(0, 1)] public float volumeScale;
	public SurfaceSound[] surfaceSounds;
	
	private Player player;
	private Transform playerTrans;

	void Start()
	{
		player = Singleton<Player>.Instance;
		playerTrans = player.thisTrans;
	}

	void OnEnable()
	{
		// Player's events are static, so they are removed again in OnDisable.
		Player.landingEvent += Landing;
		Player.jumpEvent += Jump;
	}
	
	void OnDisable()
	{
		Player.landingEvent -= Landing;
		Player.jumpEvent -= Jump;
	}
	
	void Update()
	{

		// While paused, looping sounds keep whatever state they had on the last frame.
		if (Time.timeScale <= 0)
		{
			
			return;

		}

		// Unlike PlayerParticles, every entry with a matching material plays, not just the first,
		// and no extra conditions are checked.
		for (int i = 0; i < surfaceSounds.Length; i++)
		{
			if (player.currentMaterial == surfaceSounds[i].material)
			{
				surfaceSounds[i].loopingSound.playing = true;
				surfaceSounds[i].loopingSound.UpdateSounds(Singleton<Player>.Instance.currentAccelY + 0.5f,
				                                           Singleton<Player>.Instance.speedScale);
			}
			else
			{
				surfaceSounds[i].loopingSound.playing = false;
				surfaceSounds[i].loopingSound.UpdateSounds(Singleton<Player>.Instance.currentAccelY + 0.5f,
				                                           Singleton<Player>.Instance.speedScale);
			}
		}
	}
	
	private void Landing()
	{
		for (int i = 0; i < surfaceSounds.Length; i++)
		{
			if (player.currentMaterial == surfaceSounds[i].material &&
				surfaceSounds[i].landSound.Length > 0)
			{
				Singleton<AudioManager>.Instance.PlaySound(surfaceSounds[i].landSound, 1, playerTrans, 0);
			}
		}
	}

	private void Jump()
	{
		for (int i = 0; i < surfaceSounds.Length; i++)
		{
			if (player.currentMaterial == surfaceSounds[i].material &&
				surfaceSounds[i].jumpSound.Length > 0)
			{
				Singleton<AudioManager>.Instance.PlaySound(surfaceSounds[i].jumpSound, 1, playerTrans, 0);
			}
		}
	}
}
