/*
 * Fills the speed bar UI each frame from the player singleton: the speed limits, the speed-scale
 * slider, the boost needle and level, and a speed readout that is refreshed only twice a second.
 * The player reference is fetched on start and again after each level load.
 */
using UnityEngine;


[System.Serializable]
public class SpeedBarObjects
{
    public GameObject panel;
    public UISlider slider;
    public UISlider boostNeedle;
    public UILabel boostLabel;
    public GameObject currentSpeedObj;
    public UILabel currentSpeedLabel;
    public UILabel speedMin;
    public UILabel speedMax;
}

public class BoostMeter : MonoBehaviour
{
	public SpeedBarObjects speedBarObjects;
	float playerSpeed;
	float speedScale;
	float timeleft;
	Player playerScript;
	
	void Start()
	{
		Init();
	}
	
	void OnLevelWasLoaded()
	{
		Init();
	}
	
	void Init()
	{
		playerScript = Singleton<Player>.Instance;
	}

    void Update()
    {	
    	speedBarObjects.speedMin.text = playerScript.speedLimit.min.ToString();
    	speedBarObjects.speedMax.text = playerScript.speedLimit.max.ToString();
		
		speedScale = playerScript.speedScale;
		speedBarObjects.slider.value = speedScale;
		
		speedBarObjects.currentSpeedLabel.text = playerSpeed.ToString();
		speedBarObjects.boostNeedle.value = playerScript.snowboard.boostScale;
		speedBarObjects.boostLabel.text = "x"+playerScript.snowboard.currentBoostLevel;
		
		
		// The speed is sampled every 0.5 s and truncated to an integer. The label is set above
		// from the previous sample, so it starts at 0 and trails the sample by one frame.
		timeleft -= Time.deltaTime;
		if (timeleft <= 0)
		{
			timeleft = 0.5f;
			playerSpeed = (int) playerScript.currentMagnitude; 
		}
    }
	
	/// <summary>
	/// The panel is hidden and shown together with this component.
	/// </summary>
	void OnDisable()
	{
		NGUITools.SetActive(speedBarObjects.panel, false);
	}
	void OnEnable()
	{
		NGUITools.SetActive(speedBarObjects.panel, true);
	}
}
