/*
 * Eases a flare's alpha toward random targets picked at random intervals, but only while the
 * shared static counter shows at least one registered object visible.
 */
using UnityEngine;

public class FlareFlicker : MonoBehaviour {
	public static int flickerCount = 0;

	public VertexColorGlobal thisFlare;
	
	public MinRangeFloat alphaRange;
	public MinRangeFloat timerRange;
	public float lerpSpeed = 2;
	
	float flickerTimer = 1;
	float targetAlpha = 1;
	float currentAlpha = 1;

	void Start () 
	{
		flickerTimer = timerRange.random;
		targetAlpha = alphaRange.random;
		// Starts invisible and fades in toward the first target.
		currentAlpha = 0;
		
		thisFlare.alpha = currentAlpha;
	}
	
	void Update () 
	{
		if (flickerCount <= 0)
		{
			return;
		}
		if (thisFlare != null)
		{
			if (flickerTimer <= 0)
			{
				flickerTimer = timerRange.random;
				targetAlpha = alphaRange.random;
			}
			flickerTimer -= Time.deltaTime;
			
			currentAlpha = Mathf.Lerp(currentAlpha, targetAlpha, Time.deltaTime * lerpSpeed);
			
			thisFlare.alpha = currentAlpha;
		}
	}
}
