using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Turns on the Google Play Games platform when the scene starts.
/// </summary>
public class GooglePlayLogin : MonoBehaviour {

	//In the script of your choice, run this function on 'Start'
	void Start () {
		//This line activates the platform, and attaches Google Play Services to it
		PlayGamesPlatform.Activate();
	}


}
