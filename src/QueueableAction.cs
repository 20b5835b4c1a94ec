/// <summary>
/// An action asked for at a moment it could not be done, kept so it can be done a little later
/// (a jump swiped while falling is done on landing, if it is not too old).
/// </summary>
public class QueueableAction
{
	public enum QueueableActionType
	{
		JUMP
	}

	public QueueableActionType Type;

	/// <summary>
	/// Time.time when the action was asked for.
	/// </summary>
	public float TimeOfArrival;
}
