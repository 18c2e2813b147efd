using UnityEngine;

/// <summary>
/// Sits on an "Animation" child; the clip's end event calls DestroyParent, which removes the object
/// that the animation belongs to (a cleared piece after "PieceScale").
/// </summary>
public class DestroyParentOnEvent : MonoBehaviour {
	public void DestroyParent() {
		Destroy(transform.parent.gameObject);
	}
}
