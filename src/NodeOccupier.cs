/*
 * Holds a node layer and a node reference only this class can set.
 */
using UnityEngine;

public class NodeOccupier : MonoBehaviour {
    public UnityLayer nodeLayer;
	
	public Node currentOccupiedNode { get; private set; }
}
