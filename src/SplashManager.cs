using UnityEngine;

public class SplashManager : MonoBehaviour {
	private float _timer = 0;
	public float timeOut = 3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Loads the Menu scene once timeOut seconds (default 3) have passed.
		if (_timer < timeOut) {
			_timer += Time.deltaTime;
		} else {
			Application.LoadLevel("Menu");
		}
	}
}
