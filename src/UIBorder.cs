/// <summary>
/// A UIItem's border. Every item the game builds passes none.
/// </summary>
public class UIBorder
{
}
