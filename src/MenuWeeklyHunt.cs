/// <summary>
/// The weekly hunt screen. Nothing in the game opens it (NMenuManager.DisplayWeeklyHunt is empty).
/// </summary>
public class MenuWeeklyHunt : IMenu
{
}
