/// <summary>
/// A swipe on the screen, as InputManager reports it.
/// </summary>
public class Swipe
{
	public enum SwipeDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
