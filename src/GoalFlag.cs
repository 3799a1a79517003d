/*
 * Shows the goal flag and hides the bird when the goal manager reports goals complete, and does
 * the reverse otherwise.
 */
using UnityEngine;

public class GoalFlag : MonoBehaviour {

	public GameObject goalFlag;
	public GameObject hideBird;
	public void UpdateFlag()
	{	
		if (Singleton<GoalManager>.Instance.goalsComplete == true)
		{
			goalFlag.SetActive(true);
			hideBird.SetActive(false);
		}
		else
		{
			goalFlag.SetActive(false);
			hideBird.SetActive(true);
		}
	}
}
