/// <summary>
/// Base of scripted goals: a subclass works out percentComplete in UpdateGoal and sets isComplete.
/// </summary>
[System.Serializable]
public class CustomGoal {
	public float percentComplete;
	public bool isComplete;

	// Call this when the goal is started or restarted
	public virtual void ResetGoal() {
		percentComplete = 0;
		isComplete = false;
	}

	public virtual void UpdateGoal() {
		// The base keeps no state of its own to refresh; subclasses compute percentComplete
	}
}
