/*
 * Finds the piece on this node. The piece property returns the first Pieces-layer collider at this
 * object's position, but only when a Nodes-layer collider also overlaps there; otherwise it
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PieceChecker : MonoBehaviour {
	
	public UnityLayer pieceLayer;

	public Transform piece
    {
		get 
        {
			Collider2D[] colliders = Physics2D.OverlapPointAll(transform.position);
			List<int> layers = new List<int>();

            // Find all layers the GO is in
			foreach(Collider2D collider in colliders)
            {
				layers.Add(collider.gameObject.layer);
            }

            if(layers.Contains(LayerMask.NameToLayer("Nodes"))) {
                
                for (int i=0;i<colliders.Length;i++) 
                {
                    if (colliders[i].gameObject.layer == LayerMask.NameToLayer("Pieces")) 
                    {
                        return colliders[i].transform;
                    }
                }
            }
            return null;
		}
	}
}
