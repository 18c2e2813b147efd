/*
 * Loads the assigned scene by name when a click on this collider is released.
 */
using UnityEngine;

public class LoadSceneColliderClick : MonoBehaviour {
    public UnityScene scene;

    void OnMouseUp()
    {
        Application.LoadLevel(scene.sceneName);
    }
}
