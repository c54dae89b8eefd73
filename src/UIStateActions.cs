/// <summary>
/// A UIItem's actions per state. Every item the game builds passes none.
/// </summary>
public class UIStateActions
{
}
