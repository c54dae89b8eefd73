// Stand-in for the Unibill billing SDK's UnibillError (initialisation problems; the stand-in reports none).
public enum UnibillError
{
}
