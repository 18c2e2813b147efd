/*
 * Plain data pairing a world position with a prefab index.
 */
using UnityEngine;

public class PieceData {
	public Vector3 position;
	public int prefabIndex;
}
