/// <summary>
/// The awards screen. Nothing in the game opens it (NMenuManager.DisplayMenuAward is empty).
/// </summary>
public class MenuAwards : IMenu
{
}
