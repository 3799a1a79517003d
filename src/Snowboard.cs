/*
 * Handles a snowboard's collisions. A hard hit whose contact normal lies close to the board's up
 * direction makes the body kinematic so it stays stuck. It also plays a sound and counts the stuck
 * board in both run and profile stats. The first hard hit also bursts board particles at the
 * contact point and plays a landing sound. Collisions over a chasm are ignored entirely.
 */
using UnityEngine;

public class Snowboard : MonoBehaviour
{
	public ParticleSystem boardParticles;
	public float stickingRange = 30;
	public float stickSqrMagnitude = 200;

	private bool groundHit;
	private Transform thisTrans;
	private Rigidbody2D thisRigid;
	private GameObject particleObj;
	private Transform particleTrans;

	void Start()
	{
		thisTrans = transform;
		thisRigid = rigidbody2D;
		particleObj = GameObject.Find("BoardParticles");
		particleTrans = particleObj.transform;
	}

	void OnDisable()
	{
		boardParticles.Stop();
		boardParticles.Clear();
		groundHit = false;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (TerrainManager.InChasm(thisTrans.position.x, 0))
		{
			return;
		}

		// Adding 90 turns the z rotation into the angle of the board's local up. At z=10 that is
		// 100°, and against a normal pointing straight up (90°) the difference is 10, which is
		// under 30, so the board sticks.
		float boardAngle = thisTrans.localEulerAngles.z + 90;
		float normalAngle = Mathf.Atan2(col.contacts[0].normal.y, col.contacts[0].normal.x) * Mathf.Rad2Deg;
		float angleDiff = Mathf.Abs(Mathf.DeltaAngle(boardAngle, normalAngle));

		if (angleDiff < stickingRange)
		{
			// A squared speed of 200 means a relative speed above about 14.1 units per second.
			if (col.relativeVelocity.sqrMagnitude > stickSqrMagnitude)
			{
				thisRigid.isKinematic = true;
				Singleton<AudioManager>.Instance.PlaySound("Board Thrum", 1, thisTrans, 0);
				Singleton<StatsManager>.Instance.currentRun.snowboardsStuckInSnow++;
				Singleton<StatsManager>.Instance.statsProfile._snowboardsStuckInSnow++;
			}
		}

		// groundHit is reset in OnDisable, so a re-enabled board can burst again.
		if (!groundHit)
		{
			if (col.relativeVelocity.sqrMagnitude > stickSqrMagnitude)
			{
				groundHit = true;
				particleTrans.position = col.contacts[0].point;
				boardParticles.Play();
				Singleton<AudioManager>.Instance.PlaySound("Land", 1, thisTrans, 0);
			}
		}
	}
}
