/*
 * While the button is held, time eases down to slowmoSpeed and the pause panel dims. On release,
 * time eases back to 1 and the panel fades in after 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class SlowDownButton : MonoBehaviour {
	public GameObject pausePanel;
	TimeManager.TimeRequest timeRequest;
	
	public float slowmoSpeed = 0.05f;
	public float lerpSpeed = 3;
	
	void OnPress(bool isDown)
	{
		if (timeRequest == null)
		{
			timeRequest = Singleton<TimeManager>.Instance.MakeRequest(gameObject);
		}
		
		if (isDown)
		{
			// Stops a pending fade-in, so a quick second press keeps the panel dimmed.
			StopCoroutine("FadeInUI");
			FadeOutUI();
			timeRequest.Lerp(1, slowmoSpeed, lerpSpeed);
		}
		else
		{
			StartCoroutine("FadeInUI");
			timeRequest.Lerp(slowmoSpeed, 1,lerpSpeed);
		}
	}
	
	IEnumerator FadeInUI()
	{
		yield return new WaitForSeconds(0.2f);
		TweenAlpha.Begin(pausePanel, 1, 1);

	}
	
	void FadeOutUI()
	{
		TweenAlpha.Begin(pausePanel, 0.5f, 0.01f);
	}
}
