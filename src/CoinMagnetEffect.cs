/*
 * Runs a timed power-up that, while active, flags nearby coins for the Collectable component to
 * attract. Coins are registered through AddCoin into a list. Init clears that list on Start and on
 * every level load, stops the hum, re-caches the player transform, and finds and hides the pulse
 * object. StartTimer starts the pulse and the hum, and StopTimer stops both.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinMagnetEffect : TimedPowerUp
{
	public class Coin
	{
		public GameObject coinObj;
		public Transform coinTrans;
		public Collectable coinScript;
	}
	
	public float attractDistance = 20;
	public float magnetSpeedRandomiser = 2;
	public float magnetSpeed = 10;
	public float magnetSpeedMax = 100;
	public float magnetAcceleration = 8;

	
	private List<Coin> coins = new List<Coin>();
	
	private Transform playerTrans;
	private GameObject pulseObj;
	private Pulse pulse;

	public string pulseObjectName = "MagnetPulse";
	/// <summary>
	/// The level is read from the persistent stats profile on every access rather than being stored
	/// on this component.
	/// </summary>
	public override int currentTimerLevel
	{
		get
		{
			return Singleton<StatsManager>.Instance.statsProfile.magnetTimerLevel;
		}
	}

	public override void Start()
	{
		base.Start();
		Init();
	}

	public override void OnLevelWasLoaded()
	{
		base.OnLevelWasLoaded();
		Init();
	}

	/// <summary>
	/// Called from both Start and OnLevelWasLoaded, so the coin list never keeps entries from a
	/// previous level. The pulse object is looked up by name only while no reference is held, and
	/// it is deactivated until a timer starts.
	/// </summary>
	private void Init()
	{
		coins.Clear();

		Singleton<AudioManager>.Instance.StopSound("MagnetHum");
		playerTrans = Singleton<Player>.Instance.gameObject.transform;
		
		if (pulseObj == null)
			pulseObj = GameObject.Find(pulseObjectName);
		if (pulseObj != null)
		{
			pulse = pulseObj.GetComponent<Pulse>();
			pulseObj.SetActive(false);
		}
	}

	public override void StartTimer()
	{
		base.StartTimer();

		// Plays the pulse and hum only while the pulse object is inactive, so restarting the timer
		// does not stack them. Without a pulse object only the hum plays.
		if (pulseObj == null || !pulseObj.activeSelf)
		{
			if (pulse != null)
				pulse.Play();
			Singleton<AudioManager>.Instance.PlaySound("MagnetHum", 1, playerTrans, 0);
		}
	}

	public override void StopTimer()
	{
		base.StopTimer();
		Singleton<AudioManager>.Instance.StopSound("MagnetHum");
		if (pulse != null)
			pulse.Stop();
	}

	/// <summary>
	/// Caches the transform and Collectable once per coin, so Update does no component lookups.
	/// There is no duplicate check, so adding the same object twice creates two entries.
	/// </summary>
	public void AddCoin(GameObject coinObject)
	{
		Coin coin = new Coin();
		coin.coinObj = coinObject;
		coin.coinTrans = coinObject.transform;
		coin.coinScript = coinObject.GetComponent<Collectable>();

		coins.Add(coin);
	}
	
	public override void Update()
	{
		base.Update();
		
		if (isActive)
		{
			// The count is taken once at loop start. Only coins that are active, not yet
			// magnetised and not collected are tested, so a coin already flagged is skipped.
			for (int i = 0, count = coins.Count; i < count; i++)
			{
				if (coins[i].coinObj.activeSelf &&
				    coins[i].coinScript.magnetised == false &&
				    coins[i].coinScript.isCollected == false)
				{
					Vector3 dir = playerTrans.position - coins[i].coinTrans.position;
					float dist = Mathf.Abs(dir.magnitude);
					
					// With attractDistance 20, a coin 12 units from the player is magnetised this
					// frame and one 25 units away is not.
					if (dist <= attractDistance)
					{
						coins[i].coinScript.Magnetise();
					}
					
				}
			}
		}
	}
}
