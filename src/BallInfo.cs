/// <summary>
/// Value type of GameDataHolder.ballInfoDict; nothing reads or fills it.
/// </summary>
public class BallInfo
{
}
