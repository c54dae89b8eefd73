/// <summary>
/// Build indices of the scenes, cast to int for Application.LoadLevel.
/// </summary>
public enum ELevels
{
	main = 0,
	levelMenu = 1,
	tutorial = 2,
	level = 3,
	trainingLevel = 4,
	menu = 6,
	results = 8
}
