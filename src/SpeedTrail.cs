/*
 * Fades a trail renderer's widths according to the player's state. The fade moves toward full when
 * flipping above startHeight, toward speedScale in wingsuit, and toward zero otherwise. The
 * renderer is switched off once its end width falls to 0.05 or below.
 */
using UnityEngine;

public class SpeedTrail : MonoBehaviour
{
	public float startHeight = 5;
	public float fadeInSpeed = 0.5f;
	public float fadeOutSpeed = 5;
	
	private TrailRenderer trail;
	private Player playerScript;

	public float startWidth;
	public float endWidth;

	public float currentFade;
	
	void Start()
	{
		playerScript = Singleton<Player>.Instance;
		trail = gameObject.GetComponent<TrailRenderer>();
	}
	
	void Update()
	{
		// Flipping is checked first. Fading out is faster: at 60 fps, fadeOutSpeed 5 closes about
		// 8% of the gap per frame, while fadeInSpeed 0.5 closes under 1%.
		if (playerScript.terrainBelow.height > startHeight && playerScript.currentPlayerState == Player.PlayerState.flipping)
		{
			currentFade = Mathf.Lerp(currentFade, 1, Time.deltaTime * fadeInSpeed);
			TrailUpdate(currentFade);
		}
		else if(playerScript.currentPlayerState == Player.PlayerState.wingsuit)
		{
			currentFade = Mathf.Lerp(currentFade, playerScript.speedScale, Time.deltaTime * fadeInSpeed);
			TrailUpdate(currentFade);
		}
		else
		{
			currentFade = Mathf.Lerp(currentFade, 0, Time.deltaTime * fadeOutSpeed);
			TrailUpdate(currentFade);
		}

		// The test uses endWidth*currentFade. With endWidth 1, the renderer switches off once the
		// fade drops to 0.05.
		if (trail.endWidth <= 0.05f && trail.enabled == true)
		{
			trail.enabled = false;
		}
		else if (trail.endWidth > 0.05f && trail.enabled == false)
		{
			trail.enabled = true;
		}
	}
	
	public void TrailUpdate(float value)
	{
			if (trail != null)
			{
				trail.endWidth = endWidth * value;
				trail.startWidth = startWidth * value;
			}
	}
}
