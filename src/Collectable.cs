/*
 * Handles a pickup. While it is visible it copies the collectable manager's spin, and it is
 * collected when the player touches it in a permitted game state; it can also be magnetised to fly
 * toward the player. Collecting plays effects and sounds, hides child objects, triggers a named
 * power-up, runs a callback and bumps stats. A super coin also spawns ten coins that burst outward
 * and then home in. OnEnable resets the collection state and OnDisable restores the hidden
 * children, so a pooled object comes back whole.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {
	public enum CollectableType
	{
		coin,
		coinMagnet,
		invincibility,
		llama,
		superCoin
	}
	public CollectableType collectableType = CollectableType.coin;

	public GameObject[] disableOnCollect;
	public GameState[] permittedGameStates;
	public Transform rotateTrans;
	public string[] collectSounds;
	public string powerupName;
	public EventDelegate onCollect;
	public StatValue incrementStat;
	public Pulse pulse;

	/// <summary>
	/// Stops a second collection while the trigger keeps reporting contact; OnEnable clears it.
	/// </summary>
	[HideInInspector] public bool isCollected;
	public bool attractedToMagnet = false;
	public bool magnetised = false;
	GameObject thisObj;
	Transform thisTrans;
	ParticleSystem particlesBurst;
	Transform playerTrans;
	
	Transform collectableManagerTrans;
	Renderer rotateRenderer;
	
	Transform pulseTrans;
	Vector3 pulseStart;
	
	Vector3 explodeDirection;
	
	/// <summary>
	/// The speed is drawn once per magnetisation and the scale ramps up over time; Update moves the
	/// item by their product times frame time.
	/// </summary>
	float mMagnetSpeed = 0;
	float mMagnetScale = 0;
	
	public float magnetSpeed = 10f;
	public float magnetAcceleration = 8f;
	public float magnetSpeedMax = 100;
	public float magnetSpeedRandomiser = 2;
	
	public float explodeTime = 2;
	public float explodeForce = 20;

	[ButtonAttribute(typeof(Collectable), "Collect")] public bool collect;
	[ButtonAttribute(typeof(Collectable), "Magnetise")] public bool magnetise;
	[ButtonAttribute(typeof(Collectable), "Explode")] public bool explode;
	
	void Awake () 
	{
		thisObj = gameObject;
		thisTrans = transform;
		playerTrans = Singleton<Player>.Instance.gameObject.transform;
		if (rotateTrans != null)
		{
			rotateRenderer = rotateTrans.gameObject.renderer;
			collectableManagerTrans = Singleton<CollectableManager>.Instance.transform;
		}
		if (thisObj.particleSystem != null)
		{
			particlesBurst = thisObj.particleSystem;
		}
		// Registers with the first timed power-up, cast to the coin magnet effect.
		if (attractedToMagnet == true)
		{
			CoinMagnetEffect coinMag = Singleton<CollectableManager>.Instance.timedPowerUps[0] as CoinMagnetEffect;
			coinMag.AddCoin(thisObj);
		}
		if (pulse != null)
		{
			pulseTrans = pulse.transform;
			pulseStart = pulseTrans.localPosition;
		}
	}
	
	void Update()	
	{
		if (rotateTrans != null)
		{
			if (rotateRenderer != null)
			{
				// Copies the shared spin only while the item is rendered, so items off screen skip
				// the transform write.
				if (collectableManagerTrans != null && rotateRenderer.isVisible)
				{
					rotateTrans.localRotation = collectableManagerTrans.localRotation;
				}
			}
		}
		
		if (magnetised == true)
		{
			// With acceleration 8 the scale reaches 8 after one second. The check comes before the
			// add, so the scale can pass magnetSpeedMax by one step.
			if (mMagnetScale < magnetSpeedMax)
			{
				mMagnetScale += Time.deltaTime * magnetAcceleration;
			}
			
			thisTrans.position = Vector3.MoveTowards(thisTrans.position, playerTrans.position, mMagnetScale * mMagnetSpeed * Time.deltaTime);
		}
	}
	
	void OnEnable()
	{
		isCollected = false;
		magnetised = false;
		
		if (pulseTrans != null)
		{
			pulseTrans.localPosition = pulseStart;
		}
	}
	
	void OnDisable()
	{
		LeanTween.cancel(thisObj);
		
		if (particlesBurst != null)
		{
			if (particlesBurst.isPlaying == true)
			{
				particlesBurst.Stop();
				particlesBurst.Clear();
			}
		}
		
		// Re-enables the children that Collect hid, so the object shows whole when it is next
		// enabled.
		for (int i = 0; i < disableOnCollect.Length; i++)
		{
			disableOnCollect[i].SetActive(true);
		}
	}
	
	void OnTriggerStay2D(Collider2D col)
	{
		if (isCollected == false && col.CompareTag("Player"))
		{
			bool correctState = false;
			
			// Collection happens only if the current state matches any permitted entry; an empty
			// array blocks it.
			for (int gs = 0; gs < permittedGameStates.Length; gs++)
			{
				if (Singleton<GameStateManager>.Instance.currentGameState == permittedGameStates[gs])
				{
					correctState = true;
				}
			}
			
			if (correctState == true)
			{
				Collect();
			}
		}
	}
	
	public void Collect()
	{
		isCollected = true;
		magnetised = false;
		
		if (particlesBurst != null)
		{
			particlesBurst.Play();
		}
		
		if (pulse != null)
		{
			pulse.Play();
		}
		
		for (int i = 0; i < disableOnCollect.Length; i++)
		{
			disableOnCollect[i].SetActive(false);
		}
		
		for (int i = 0; i < collectSounds.Length; i++)
		{
			Singleton<AudioManager>.Instance.PlaySound(collectSounds[i], thisTrans.position);
		}
		
		// An empty name means no power-up.
		if (powerupName != string.Empty)
		{
			Singleton<CollectableManager>.Instance.PowerUp(powerupName);
		}
		
		onCollect.Execute();
		incrementStat.Add(1);
		
		
		switch(collectableType)
		{
			case CollectableType.coin:
				break;
			case CollectableType.coinMagnet:
				Singleton<StatsManager>.Instance.currentRun.powerupsCollected[0]++;
				Singleton<StatsManager>.Instance.statsProfile._powerupsCollected++;
				break;
			case CollectableType.invincibility:
				Singleton<StatsManager>.Instance.currentRun.powerupsCollected[1]++;
				Singleton<StatsManager>.Instance.statsProfile._powerupsCollected++;
				break;
			case CollectableType.llama:
				break;
			case CollectableType.superCoin:

				int superCoinFactor = 10;

				// With factor 10, sc runs from -5 to 4, giving angles -180, -144, … 144: ten coins
				// spaced 36 degrees apart.
				for (int sc = -superCoinFactor/2; sc < superCoinFactor/2; sc++)
				{
					GameObject coinObj = Singleton<ItemPoolManager>.Instance.SpawnItem(Singleton<ItemManager>.Instance.coin.index, 0, thisTrans.position, Quaternion.LookRotation(Vector3.right), false, false, true);
					Collectable coinColl = coinObj.GetComponent<Collectable>();
					
					if (coinColl != null)
					{
						coinColl.Explode(sc * 360 / superCoinFactor);
					}
				}
				break;
		}
	}
	
	public void Magnetise()
	{
		
		magnetised = true;
		mMagnetScale = 0;
		// This is the float overload of Random.Range. With a randomiser of 2 the offset lies
		// between -1 and 3, so the default speed 10 becomes 9 to 13.
		mMagnetSpeed = magnetSpeed + Random.Range(1-magnetSpeedRandomiser, 1+magnetSpeedRandomiser);
	}
	
	public void Explode(float dir = 0)
	{
		// Rotates up about the z axis by dir degrees, so 0 launches the coin straight up and 90
		// toward -x.
		explodeDirection = Quaternion.AngleAxis(dir, Vector3.forward) * Vector3.up;
		// The collider stays off until ExplodeUpdate turns it back on, so the coin can't be
		// collected during the first part of the burst.
		thisObj.collider2D.enabled = false;
		// The tween value falls from 1 to 0 over explodeTime. Magnetising at once means the pull
		// toward the player overlaps the slowing burst.
		LeanTween.value(thisObj, ExplodeUpdate, 1, 0, explodeTime);
		Magnetise();
	}
	
	void ExplodeUpdate(float value)
	{
		// The push shrinks as the value falls, so the burst slows to nothing.
		thisTrans.position += explodeDirection * explodeForce * Time.deltaTime * value;
		
		// For a linear tween with explodeTime 2, the value reaches 0.8 after 0.4 s, when the
		// collider comes back on.
		if (thisObj.collider2D.enabled == false && value <= 0.8f)
		{
			thisObj.collider2D.enabled = true;
		}
	}
}
