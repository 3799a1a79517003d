public class GoalMultipleStats : CustomGoal
{

	public StatValue statA;
	public StatValue statB;
	public int targetValue;

	public GoalMultipleStats ()
	{
	}
	
	//Call this when the goal is started or restarted
	public override void ResetGoal ()
	{
		base.ResetGoal ();
	}
	
	//Checks both stats against the target value and updates the goal's progress
	public override void UpdateGoal ()
	{
		//If you are using the base function, it must be called first
		base.UpdateGoal ();
		//Start off assuming that they have not met the goal
		percentComplete = 0;
		// Each stat that reaches the target adds 50, so progress is only ever 0, 50 or 100, and
		// reaching 100 needs both stats.
		if (statA.currentValue >= targetValue) {
			percentComplete += 50;
		}
		if (statB.currentValue >= targetValue) {
			percentComplete += 50;
		}
		//If they have met the goal, set isComplete to true
		if (percentComplete == 100) {
			// Nothing here sets isComplete back to false, so it stays true until ResetGoal runs.
			isComplete = true;
		}
	}
}
