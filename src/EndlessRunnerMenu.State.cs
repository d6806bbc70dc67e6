/// <summary>
/// The menu's state: the points it starts with and whether play has begun, which hides the menu.
/// </summary>
public partial class EndlessRunnerMenu
{
	public int maxpoints;
	public bool play;
}
