/// <summary>
/// DD_Game's state: None until a pattern is opened, then Selected, Starded and Ended.
/// </summary>
public enum GameState
{
	None,
	Selected,
	Starded,
	Ended
}
