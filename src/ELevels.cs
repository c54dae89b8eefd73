/// <summary>
/// Build indices of the scenes, cast to int for Application.LoadLevel.
/// </summary>
public enum ELevels
{
	levelMenu = 1,
	tutorial = 2,
	level = 3,
	trainingLevel = 4,
	results = 8
}
