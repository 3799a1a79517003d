/*
 * Enables the low-pass filter only during gameplay slow motion, taking its cutoff from cutOffRange
 * by the current time scale.
 */
using UnityEngine;

public class LowPassTimeScale : MonoBehaviour {

	public MinMaxFloat cutOffRange;
	public AudioLowPassFilter filter;
	
	void Update () {
	   if(Time.timeScale > 0.98f || Singleton<GameStateManager>.Instance.currentGameState != GameState.Gameplay){ 
				filter.enabled = false;
		   }
		   else{
			   filter.enabled = true;
			   filter.cutoffFrequency = cutOffRange.Lerp(Time.timeScale);
		   }
	}
}
