/// <summary>
/// On a generated UI item that has an action: a tap runs it.
/// </summary>
public class UIItemButton : AbstractButton
{
	public UIAction action;

	public override void OnClick()
	{
		action.Run();
	}
}
