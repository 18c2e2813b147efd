using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Owns pieces and indicators. Indicators mark where and in which colour the next pieces appear.
/// Each spawn round turns them into pieces and places new ones.
/// </summary>
public class PieceManager : MonoBehaviour {
	public static PieceManager instance;
	
	public Transform[] piecePrefabs;
	public Transform[] indicatorPrefabs;
	public Transform indicatorContainer;
	public Transform pieceContainer;
	public int spawnAmount = 3;
	public int prefabAmount = 5;
	public float IndicatorSpawnDelay;
	public float ResetSpawnDelay = 1f;
	public PieceListener _movementListener;
	public LevelController levelController;

	private List<Node> _nextPieceLocations = new List<Node>();
	private List<int> _indicatorPrefabIndexes = new List<int>();
	private PiecesOnLineCheck _piecesOnLineCheck;
	private LevelEndCheck _levelEndCheck;
	private bool _isSessionEnded;
	private bool _isResetting;

    public bool IsTutorialLevel;

	public delegate void SpawnEvent();
	public event SpawnEvent OnPiecesSpawned = delegate {};

	void Awake() {
		// The first instance wins, but a later one still subscribes to all the events below.
		if (instance == null) {
			instance = this;
		}

		if (_movementListener == null) {
			_movementListener = GameObject.FindWithTag("GameManager").GetComponent<PieceListener>();
		}
		if (_movementListener != null) {
			_movementListener.OnPieceMoving += HandleOnPieceMoving;
		}

		if (levelController == null) {
			levelController = GameObject.FindWithTag("LevelController").GetComponent<LevelController>();
		} 
		levelController.OnLevelEnd += HandleOnLevelEnd;

		// These lookups need a GameManager-tagged object carrying PieceDestroyer, LevelEndCheck
		// and PiecesOnLineCheck, and an object named ResetButton in the scene.
		GameObject.FindWithTag("GameManager").GetComponent<PieceDestroyer>().OnPiecesDestroyed += handleOnPiecesDestroyed;

		GameObject.Find("ResetButton").GetComponent<ResetButton>().OnResetPressed += handleOnResetPressed;

		_levelEndCheck = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelEndCheck>();
		_piecesOnLineCheck = GameObject.FindWithTag("GameManager").GetComponent<PiecesOnLineCheck>();
	}

	void handleOnResetPressed () {
		// While this is set, pieces stopping do not start a spawn round. The round comes from the
		// destroy event instead, which also clears this flag.
		_isResetting = true;
	}

	void HandleOnLevelEnd () {
		// NewSession true makes the next load and ScoreManager start fresh. The flag stops
		// OnDisable from writing it back to false.
		_isSessionEnded = true;
		PersistentData.saveData("NewSession", true);
	}

	private void handleOnPiecesDestroyed () {
		// Waits ResetSpawnDelay more after the table-flip animation has ended.
		this.Invoke("instantSpawnAndCheck", ResetSpawnDelay);
	}

	private void HandleOnPieceMoving(bool isMoving) {
		// A round follows every finished move unless a reset is underway.
		if (!isMoving && !_isResetting) {
			instantSpawnAndCheck();
		}
	}
	
	void Start () {
		if (!IsTutorialLevel) {
			// A false result means a fresh board. Random indicators come first, then they are
			// turned into pieces and a new indicator set follows.
			bool loaded = load();
			if (!loaded) {
				spawnIndicator(NodeManager.instance.nodes);
				instantSpawnAndCheck();
			}
		} else {
			spawnTutorialLevel();
		}
	}

	void OnDisable () {
		if (!_isSessionEnded && !IsTutorialLevel) {
			save();
			PersistentData.saveData("NewSession", false);
		}
	}

    private void spawnTutorialLevel () {
        
		Vector3[] positions = new Vector3[] {
			new Vector3(1f, -2f, 0f),
			new Vector3(2f, 2f, 0f),
			new Vector3(-2f, 1f, 0f)
		};
		// Prefabs are looked up by tag, so they must carry these names.
		string[] prefabTags = new string[]{"BluePiece", "GreenPiece", "PinkPiece"};
		
		// Get the nodes from the available location.
		List<Vector3> spawnLocations = new List<Vector3>();
		spawnLocations.AddRange(positions);
		
		// Get the prefabs to spawn from the indexes.
		List<Transform> prefabs = new List<Transform>();
		
		//make lookup tables to fascilitate in-memory switch execution
		List<string> piecePrefabLookup = new List<string>();
		foreach(Transform t in piecePrefabs){
			piecePrefabLookup.Add(t.tag);
		}
		
		for (int i = 0; i < prefabTags.Length; i++) {
			prefabs.Add(piecePrefabs[piecePrefabLookup.IndexOf(prefabTags[i])]);
		}
		
		// Spawn prefabs.
		spawnPrefabs(spawnLocations, prefabs, pieceContainer);
		
		Vector3[] positionsIndicators = new Vector3[] {
			new Vector3(0f, -2f, 0f),
			new Vector3(-2f, -4f, 0f),
			new Vector3(-2f, 2f, 0f)
		};
		string[] prefabTagsIndicators = new string[]{"BluePiece", "GreenPiece", "PinkPiece"};
		
		// Get the nodes from the available location.
		List<Vector3> spawnLocationsIndicators = new List<Vector3>();
		spawnLocationsIndicators.AddRange(positionsIndicators);
		
		// Get the prefabs to spawn from the indexes.
		List<Transform> prefabsIndicators = new List<Transform>();
		
		//make lookup tables to fascilitate in-memory switch execution
		List<string> indicatorPrefabLookup = new List<string>();
		foreach (Transform indicatorPrefab in indicatorPrefabs) {
			indicatorPrefabLookup.Add(indicatorPrefab.tag);
		}
		
		_indicatorPrefabIndexes.Clear();
		for (int i = 0; i < prefabTagsIndicators.Length; i++) {
			print(indicatorPrefabLookup.IndexOf(prefabTagsIndicators[i]));
			prefabsIndicators.Add(indicatorPrefabs[indicatorPrefabLookup.IndexOf(prefabTagsIndicators[i])]);
			// These indexes are later used on piecePrefabs, so indicatorPrefabs and piecePrefabs
			// must list the colours in the same order.
			_indicatorPrefabIndexes.Add(indicatorPrefabLookup.IndexOf(prefabTagsIndicators[i]));
		}
		
		// Spawn prefabs.
		spawnPrefabs(spawnLocationsIndicators, prefabsIndicators, indicatorContainer);
		
		// Save the nodes for which we spawn indicators previously.
		_nextPieceLocations.Clear();
		foreach (Vector3 location in spawnLocationsIndicators) {
			_nextPieceLocations.Add(NodeManager.instance.getNodeFromPosition(location));
		}
	}

	
	/// <summary>
	/// Picks up to spawnAmount free nodes. Colours are drawn for all spawnAmount slots even if
	/// fewer nodes are free, and the extra colours are not spawned.
	/// </summary>
	private void spawnIndicator(List<Node> baseNodes) {
		// Save the nodes for which we spawn indicators for next time.
		_nextPieceLocations = getRandomFreeNodes(spawnAmount, baseNodes);
		
		// Put a random amount of pieces on those nodes
		List<Transform> prefabs = new List<Transform>();
		
		_indicatorPrefabIndexes.Clear();
		for (int i = 0; i < spawnAmount; i++) {
			// The int Random.Range excludes its maximum. With 5 prefabs and prefabAmount 3,
			// colours 0 to 2 are drawn.
			int prefabIndex = Random.Range(0, Mathf.Min(indicatorPrefabs.Length, prefabAmount));	//Piece prefab index
			_indicatorPrefabIndexes.Add(prefabIndex);
			prefabs.Add(indicatorPrefabs[prefabIndex]);
		}
		
		// Spawn prefabs.
		spawnPrefabs(_nextPieceLocations, prefabs, indicatorContainer);
	}
	
	/** Delays spawning indicators */
	IEnumerator spawnIndicatorWithDelay(List<Node> baseNodes) {
		float timer = 0;
		while (timer < IndicatorSpawnDelay) {
			timer += Time.deltaTime;
			yield return 0;
		}
		spawnIndicator(baseNodes);
	}
	
	public void spawn() {
		// Get the nodes from the 'next' list.
		List<Node> availableNodes = new List<Node>(NodeManager.instance.nodes);
		// Indicator nodes are excluded so a replacement cannot land on another indicator's node.
		foreach (Node node in _nextPieceLocations) {
			availableNodes.Remove(node);
		}
		
		// Get the prefabs to spawn from the indexes.
		List<Transform> prefabs = new List<Transform>();
		foreach (int prefabIndex in _indicatorPrefabIndexes) {
			prefabs.Add(piecePrefabs[prefabIndex]);
		}
		
		//check if a location is a blockade, if so then attempt to replace otherwise remove it from list
		for (int i = 0; i < _nextPieceLocations.Count; i++) {
			// A blockade node gets a random free replacement. When none is left it becomes null,
			// and the spawn skips it.
			if (_nextPieceLocations[i].isBlockade()) {
				List<Node> replacementNodes = getRandomFreeNodes(1, availableNodes);
				if (replacementNodes.Count == 1) {
					_nextPieceLocations[i] = replacementNodes[0];
					availableNodes.Remove(replacementNodes[0]);
				} else {
					_nextPieceLocations[i] = null;
				}
			}
		}
		
		// Spawn prefabs.
		spawnPrefabs(_nextPieceLocations, prefabs, pieceContainer);
		
		// Remove indicators.
		removeIndicators();
	}
	
	/** Returns x random free nodes of the entire node list. */
	private List<Node> getRandomFreeNodes(int amountOfNode, List<Node> baseNodes) {
		// Get free nodes:
		List<Node> freeNodes = new List<Node>();
		foreach (Node node in baseNodes) {
			if (!node.isBlockade()) {
				freeNodes.Add(node);
			}
		}
		
		// Get nodes:
		List<Node> nodes = new List<Node>();
		// Returns distinct nodes, at most as many as are free, and is empty when none is free.
		// Removing each pick prevents duplicates.
		int freeNodeAmount = freeNodes.Count;
		for (int i = 0; i < Mathf.Min(amountOfNode, freeNodeAmount); i++) {
			int random = Random.Range(0, freeNodes.Count);
			nodes.Add(freeNodes[random]);
			freeNodes.RemoveAt(random);
		}
		return nodes;
	}
	
	/** Spawns the prefabs from the prefab list on the nodes from the node list. */
	private void spawnPrefabs(List<Node> nodes, List<Transform> prefabs, Transform container) {
		// Convert the node list to a vector list. A null node drops its prefab too, so the others
		// keep their colours.
		List<Transform> locations = new List<Transform>();
		List<Transform> locationPrefabs = new List<Transform>();
		foreach (Node node in nodes) {
			if (node != null) {
				locations.Add(node.transform);
				locationPrefabs.Add(prefabs[nodes.IndexOf(node)]);
			}
		}
		spawnPrefabs(locations, locationPrefabs, container);
	}
	
	private void spawnPrefabs(List<Transform> locations, List<Transform> prefabs, Transform container) {
		// Spawn the prefabs if the amount of nodes is corresponding to the amount of prefabs:
		if (prefabs.Count > 0 && locations.Count <= prefabs.Count) {
			foreach (Transform loc in locations) {
				Transform prefab = prefabs[locations.IndexOf(loc)];
				Transform newPiece = (Transform)Instantiate(prefab, loc.position, prefab.rotation);
				if (container != null) {
					// Setting the parent keeps the world position given to Instantiate.
					newPiece.parent = container;
				}
			}
		}		
	}
	
	private void spawnPrefabs(List<Vector3> locations, List<Transform> prefabs, Transform container) {
		// Spawn the prefabs if the amount of nodes is corresponding to the amount of prefabs:
		if (prefabs.Count > 0 && locations.Count <= prefabs.Count) {
			foreach (Vector3 loc in locations) {
				Transform prefab = prefabs[locations.IndexOf(loc)];
				Transform newPiece = (Transform)Instantiate(prefab, loc, prefab.rotation);
				if (container != null) {
					newPiece.parent = container;
				}
			}
		}		
	}
	
	// Removes all indicators from the game.
	private void removeIndicators() {
		// Destroy takes effect at the end of the frame, so the children stay in the container
		// while this loop walks it.
		foreach (Transform obj in indicatorContainer) {
			Destroy(obj.gameObject);
		}
	}

	void OnApplicationPause () {
		if (!_isSessionEnded && !IsTutorialLevel) {
			save();
			PersistentData.saveData("NewSession", false);
		}
	}
	
	public void save() {
		// Positions and tags are stored as parallel arrays in child order, and load pairs them by
		// index.
		Vector3[] piecePositions = new Vector3[pieceContainer.childCount];
		string[] pieceTags = new string[pieceContainer.childCount];
		
		for(int i = 0; i < pieceContainer.childCount; i++){
			piecePositions[i] = pieceContainer.GetChild(i).position;
			pieceTags[i] = pieceContainer.GetChild(i).tag;
		}

		PersistentData.saveData("SessionPiecePositions", piecePositions);
		PersistentData.saveData("SessionPieceTags", pieceTags);

		Vector3[] indicatorPositions = new Vector3[indicatorContainer.childCount];
		string[] tags = new string[indicatorContainer.childCount];
		
		for (int i = 0; i < indicatorContainer.childCount; i++) {
			indicatorPositions[i] = indicatorContainer.GetChild(i).position;
			tags[i] = indicatorContainer.GetChild(i).tag;
		}
		
		PersistentData.saveData("SessionIndicatorPositions", indicatorPositions);
		PersistentData.saveData("SessionIndicatorTags", tags);
	}
	
	public bool load() {
		// NewSession true means the last session ended, so stored pieces are ignored.
		bool newSession = PersistentData.loadData<bool>("NewSession");

		// Load pieces
		Vector3[] piecePositions = PersistentData.loadData<Vector3[]>("SessionPiecePositions");
		string[] pieceTags = PersistentData.loadData<string[]>("SessionPieceTags");

		// no save data or it's a fresh session
		if(newSession || piecePositions == null || piecePositions.Length == 0) {
			return false;
		}
		
		// Get the nodes from the index.
		List<Vector3> pieceLocations = new List<Vector3>();
		pieceLocations.AddRange(piecePositions);
		
		// Get the prefabs to spawn from the indexes.
		List<Transform> pieces = new List<Transform>();
		
		//make lookup tables to fascilitate in-memory switch execution
		List<string> piecePrefabLookup = new List<string>();
		foreach(Transform t in piecePrefabs){
			piecePrefabLookup.Add(t.tag);
		}
		
		for (int i = 0; i < pieceTags.Length; i++) {
			pieces.Add(piecePrefabs[piecePrefabLookup.IndexOf(pieceTags[i])]);
		}
		
		// Spawn prefabs.
		spawnPrefabs(pieceLocations, pieces, pieceContainer);

		// Load indicators
		Vector3[] indicatorPositions = PersistentData.loadData<Vector3[]>("SessionIndicatorPositions");
		string[] tags = PersistentData.loadData<string[]>("SessionIndicatorTags");
		
		// Returning false here keeps the pieces just loaded. Start then adds random indicators and
		// a spawn round on top of them.
		if (indicatorPositions == null || indicatorPositions.Length == 0) {
			return false;
		}
		
		// Get the nodes from the index.
		List<Vector3> locations = new List<Vector3>();
		locations.AddRange(indicatorPositions);
		
		// Get the prefabs to spawn from the indexes.
		List<Transform> prefabs = new List<Transform>();
		
		//make lookup tables to fascilitate in-memory switch execution
		List<string> indicatorPrefabLookup = new List<string>();
		foreach (Transform indicatorPrefab in indicatorPrefabs) {
			indicatorPrefabLookup.Add(indicatorPrefab.tag);
		}
		
		_indicatorPrefabIndexes.Clear();
		for (int i = 0; i < tags.Length; i++) {
			prefabs.Add(indicatorPrefabs[indicatorPrefabLookup.IndexOf(tags[i])]);
			_indicatorPrefabIndexes.Add(indicatorPrefabLookup.IndexOf(tags[i]));
		}
		
		// Spawn prefabs.
		spawnPrefabs(locations, prefabs, indicatorContainer);
		
		// Save the nodes for which we spawn indicators previously.
		_nextPieceLocations.Clear();
		foreach (Vector3 loc in locations) {
			// Indicators are turned back into nodes by position, so saved positions must match
			// node positions.
			_nextPieceLocations.Add(NodeManager.instance.getNodeFromPosition(loc));
		}
		
		return true;
	}
	
	public void DestroyObjects() {
		// Indicators go at once. Pieces go through the table-flip animation and the destroy event.
		GameObject.FindGameObjectWithTag("GameManager").GetComponent<PieceDestroyer>().FlipTheTable();
		
		foreach (Transform obj in indicatorContainer) {
			Destroy(obj.gameObject);
		}
	}

	void instantSpawnAndCheck () {
		// Order matters here. Indicators become pieces, then lines are checked. New indicators
		// follow after IndicatorSpawnDelay on whatever nodes are free at that time, and the end
		// check runs after the line check.
		spawn();
		_piecesOnLineCheck.CheckForLines();
		StartCoroutine(spawnIndicatorWithDelay(NodeManager.instance.nodes));
		_levelEndCheck.CheckEnd();
		OnPiecesSpawned();
		_isResetting = false;
	}

	private List<PieceScaleStateListener> GetAnimatorListeners() {
		List<PieceScaleStateListener> animationStateListeners = new List<PieceScaleStateListener>();
		
		foreach (Transform piece in pieceContainer) {
			animationStateListeners.Add(piece.GetComponent<PieceScaleStateListener>());
		}
		
		return animationStateListeners;
	}
	
	private bool CheckAllSpawned(List<PieceScaleStateListener> animatorStateListeners) {
		// True when no listener is playing PieceScale, including for an empty list.
		for (int i = 0; i < animatorStateListeners.Count; i++) {
			if (animatorStateListeners[i].IsPlayingPieceScale) {
				return false;
			}
		}
		return true;
	}
}
