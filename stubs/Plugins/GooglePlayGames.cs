// Stand-in for the Google Play Games plugin's namespace (the game imports it; nothing in it is used).
namespace GooglePlayGames
{
}
