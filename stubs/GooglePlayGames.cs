// Plain stand-in of the Google Play Games sign-in platform (a sign-in service, not rebuilt): it only
// reports that it was turned on.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate() { System.Console.WriteLine("Google Play Games activated"); }
	}
}
