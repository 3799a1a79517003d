/*
 * Ties scarf length to the snowboard's boost level. When the level rises, the scarf grows toward
 * level/total. Otherwise the target drains over time, and falling below the previous level's
 * length lowers the boost level by one. The resulting length is copied to every ScarfCustomLine,
 * and while growing it also drives PlayerColor glow slot 3 in white.
 */
using UnityEngine;

public class PlayerScarfs : Singleton<PlayerScarfs>
{
	public ScarfCustomLine[] scarfs;

	public float scarfDepletionSpeed = 0.02f;
    [HideInInspector]
    public float scarfLengthScale;
    [HideInInspector]
    public float scarfGlowScale;

	private float scarfLengthTimer;
	private float scarfTargetLength;

	private int scarfPrevBoostLevel;
	private float scarfNextDropLength;

	private bool scarfGrowing;

	private MovementSnowboard snowboard;
	private PlayerColor.ColorRequest colorRequest;

    private void Start()
	{
		snowboard = Singleton<Player>.Instance.snowboard;

		colorRequest = Singleton<PlayerColor>.Instance.MakeRequest(gameObject, 3);
		if (colorRequest != null)
		{
			colorRequest.color = Color.white;
		}
	}

	void Update()
	{

		if (Time.timeScale <= 0)
		{
			return;
		}

		if(snowboard.currentBoostLevel != scarfPrevBoostLevel)
		{
			if(snowboard.currentBoostLevel > scarfPrevBoostLevel)
			{
				scarfGrowing = true;
			}
			// For example, level 3 of 5 gives a target of 0.6 and a drop length of 0.4.
			scarfTargetLength = (float)snowboard.currentBoostLevel / snowboard.boostLevelsTotal;
			scarfPrevBoostLevel = snowboard.currentBoostLevel;
			scarfNextDropLength = (snowboard.currentBoostLevel - 1f) / snowboard.boostLevelsTotal;
		}

		if(scarfLengthScale != scarfTargetLength && scarfGrowing)
		{
			// The Lerp t ramps by 0.5 per second, so after 2 seconds t reaches 1 and the length
			// equals the target exactly, which ends growth through the inequality test.
			scarfLengthTimer += Time.deltaTime * 0.5F;
			scarfLengthScale = Mathf.Lerp(scarfLengthScale, scarfTargetLength, scarfLengthTimer);
		}
		else
		{
			scarfLengthTimer = 0;
			scarfGrowing = false;

			if (scarfTargetLength > 0)
			{
				// The drain speeds up with length. With depletion 0.02, it is 0.02 per second at
				// length 0 and 0.06 per second at length 1.
				scarfTargetLength -= Time.deltaTime * scarfDepletionSpeed * (1f + scarfLengthScale * 2f);
				if (scarfTargetLength < scarfNextDropLength)
				{
					snowboard.DecreaseBoostLevel(1);
				}
			}
			scarfLengthScale = Mathf.Lerp(scarfLengthScale, scarfTargetLength, Time.deltaTime * 3);
		}

		if (colorRequest != null)
		{
			// The glow shows only while the scarf is growing.
			colorRequest.scale = scarfGrowing ? scarfLengthScale : 0;
		}

		for (int i = 0; i < scarfs.Length; i++)
		{
			scarfs[i].lengthScale = scarfLengthScale;
		}
	}
}
