// Stand-in for the Unibill billing SDK's UnibillState (result of initialisation).
public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS
}
