using UnityEngine;

public class PieceDestroyer : MonoBehaviour {
	private bool _isDestroying;
	private float _timer = 0;
	private float _highestDelay = 0;
	
	public float VerticalLineDifference = 0.4f;
	public float NodeDifference = 0.5f;
	
	public delegate void PiecesDestroyedEvent();
	public event PiecesDestroyedEvent OnPiecesDestroyed = delegate {};
	
	void Update () {
		if (_isDestroying) {
			_timer += Time.deltaTime;
			// OnPiecesDestroyed fires once the latest animation delay has passed, and then all
			// counters reset.
			if (_timer > _highestDelay) {
				_isDestroying = false;
				_timer = 0;
				_highestDelay = 0;
				OnPiecesDestroyed();
			}
		}
	}
	/** Destroys the moving pieces */
	private void DestroyMovingPiece() {
		Transform PieceContainer = GameObject.Find("PieceContainer").transform;
		for(int i = 0; i < PieceContainer.childCount; i++){
			GameObject piece = PieceContainer.GetChild(i).gameObject;
			
			// Moving pieces are destroyed at once, so their move never finishes or scores.
			if (piece.GetComponent<Piece>().IsMoving) {
				Destroy(piece);
			}
		}
	}
	/** Flips the table object */
	public void FlipTheTable() {
		System.Collections.Generic.List<Node> nodes = NodeManager.instance.nodes;
		
		// Assumes a square, row-major node list: 49 nodes give 7 rows of 7.
		int sqrDimension = (int)Mathf.Sqrt(nodes.Count);
		
		float verticalLineDelay = 0f;
		
		//Loop trough the lines
		for (int l = 0; l < sqrDimension; l++) {
			verticalLineDelay = l * VerticalLineDifference;
			//Loop trough the nodes on a line
			for (int j = 0; j < sqrDimension; j++) {
				Node node = nodes[l * sqrDimension + j];

				// The int Random.Range excludes its maximum, so NodeDifference 0.5 adds 0.0 to 0.4
				// in 0.1 steps. Row 2 therefore starts between 0.8 and 1.2 s.
				float delay = verticalLineDelay + Random.Range(0, Mathf.RoundToInt(NodeDifference * 10)) / 10f;	//No float random, so *10 to int
				node.gameObject.GetComponent<NodeDestroyAnimation>().InvokePlayAnimationWithDelay(delay);

				// Play piece scale animation if a piece occupies the node.
				Transform piece = node.gameObject.GetComponent<PieceChecker>().piece;
				if (piece != null) {
					piece.GetComponent<LegacyAnimationPlayer>().InvokePlayAnimationWithDelay(delay, "PieceScale");
				}
				
				if (delay > _highestDelay) {
					_highestDelay = delay;
				}
			}
		}
		
		//Destroy the pieces that are moving
		DestroyMovingPiece();
		
		//Fire event
		this.GetComponent<PieceListener>().FireOnPieceDestroyed();
		
		//Fire destroying has started
		_isDestroying = true;
	}
}
