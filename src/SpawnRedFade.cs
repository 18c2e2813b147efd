/*
 * Subscribes to the sibling NodeInputProcessor2D's OnMoveDenied event, spawning an unrotated
 * RedFade copy at each reported position.
 */
using UnityEngine;

public class SpawnRedFade : MonoBehaviour {

    public GameObject RedFade;
	// Use this for initialization
	void Awake ()
    {
        GetComponent<NodeInputProcessor2D>().OnMoveDenied += handleOnMoveDenied;
	}
	
    void handleOnMoveDenied (Vector3 pos)
    {
        Instantiate(RedFade, pos, Quaternion.Euler(Vector3.zero));
    }
}
