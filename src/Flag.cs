/*
 * A flag that hangs in place until a grinding player hits it. It then falls with random gravity,
 * is pushed right and spun by random amounts, plays a rip sound and counts a stat.
 */
using UnityEngine;

public class Flag : MonoBehaviour {

	public string flagSound = "Flag Rip";
	
	public MinMaxFloat gravity = new MinMaxFloat(0.8f, 2f);
	public MinMaxFloat force = new MinMaxFloat(30f, 80f);
	public MinMaxFloat torque = new MinMaxFloat(-30f, 30f);
	
	public StatValue flagStat;
	
	Rigidbody2D thisRigid;
	Player playerScript;
	Transform thisTrans;
	
	void Awake()
	{
		thisTrans = transform;
		thisRigid = rigidbody2D;
		playerScript = Singleton<Player>.Instance;
	}
	
	
	/// <summary>
	/// Zero gravity both holds the flag still and marks it as not yet torn; enabling the flag again
	/// resets it.
	/// </summary>
	void OnEnable()
	{
		thisRigid.gravityScale = 0;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Only a grinding rider tears the flag off, once; any other contact leaves it as it is.
		if (col.tag == "Player" && thisRigid.gravityScale == 0 && playerScript.currentPlayerState == Player.PlayerState.grinding)
		{
			thisRigid.gravityScale = gravity.random;
			thisRigid.AddForce(Vector2.right * force.random);
			thisRigid.AddTorque(torque.random);
			Singleton<AudioManager>.Instance.PlaySound(flagSound, 1, thisTrans, 0.0f);
			flagStat.Add(1);
		}
	}
}
