/*
 * On click release, calls LeaderboardButton's collider toggle with true and this layer, then hides
 * the overlay.
 */
using UnityEngine;

public class InputCancelButton : MonoBehaviour {
    public Transform inputOverlay;

    void OnMouseUp()
    {
        LeaderboardButton.toggleAllCollidersExcludeLayer(true, gameObject.layer);
        inputOverlay.gameObject.SetActive(false);
    }
}
