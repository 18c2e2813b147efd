/*
 * Scans the board for runs of matching pieces, scores them and starts their removal. Start reads
 * the node list and derives the side length, which CheckForLines needs. CheckForLines snapshots
 * the board into a grid of piece transforms. Then, for each piece prefab tag, it runs either
 * row-and-column checks or 2x2 square checks. These collect matches in _piecesToDestroy and add
 * points to ScoreManager. destoyPieces animates the collected pieces, disables their colliders,
 * notifies the PieceListener and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;


public class PiecesOnLineCheck : MonoBehaviour
{
    /// <summary>
    /// Side length of the square board; 25 nodes give 5.
    /// </summary>
    private int _numberOfNodesInline;
    private List<Node> _nodes;
    /// <summary>
    /// Shared by the check passes and destoyPieces, and cleared after each tag, so matches never
    /// carry over.
    /// </summary>
    private List<Transform> _piecesToDestroy = new List<Transform>();
    private PieceListener _pieceListener;
    
    public CheckType PieceCheck = CheckType.Line;
    
    public enum CheckType { Square, Line }
    
    // Use this for initialization
    void Start() 
    {
		_nodes = NodeManager.instance.nodes;
        _numberOfNodesInline = (int)Mathf.Sqrt(_nodes.Count); // Node amound must be a square 

        // attach listener
        _pieceListener = GameObject.FindGameObjectWithTag("GameManager").GetComponent<PieceListener>();
    }
    
    public void CheckForLines()
    {
        // Re-read so the snapshot uses the current node list; the side length still comes from
        // Start.
        _nodes = NodeManager.instance.nodes;
        Transform[,] board = FillBoard();
		Transform[] pieces = PieceManager.instance.piecePrefabs;
        
        for (int i = 0; i < pieces.Length; i++)
        {
            if (PieceCheck == CheckType.Line)
            {
                CheckLines(board, false, pieces[i].tag);
                CheckLines(board, true, pieces[i].tag);
            }
            else if (PieceCheck == CheckType.Square)
            {
                CheckSquares(board, pieces[i].tag);
            }
            
            // Runs once per tag, so the listener fires once per prefab even when nothing matched.
            destoyPieces();
        }
    }

    private Transform[,] FillBoard()
    {
		Transform[,] board = new Transform[_numberOfNodesInline, _numberOfNodesInline];
        
        for (int x = 0; x < _numberOfNodesInline; x++)
        {
            for (int y = 0; y < _numberOfNodesInline; y++)
            {
                // Nodes are read in blocks of side length per x, so on a 5-wide board, x = 2 and y
                // = 3 read node 13.
                int index = x * _numberOfNodesInline + y;
                Node node = _nodes[index];
                
                Transform p = node.gameObject.GetComponent<PieceChecker>().piece;
                // Pieces tagged "Untagged" count as empty cells, so they never match a tag.
                if( p == null || p.tag == "Untagged")
                {
                    board[x, y] = null;
                }
                else 
                {
                    board[x, y] = p;
                }
            }
        }
        return board;
    }

    /// <summary>
    /// Counts runs of pieceTag along each line: true steps x for a fixed y, false steps y for a
    /// fixed x. An empty cell, another tag or the line's end closes a run. Runs of three or more
    /// are queued and scored.
    /// </summary>
    private void CheckLines(Transform[,] board, bool isHorizontal, string pieceTag)
    {
        for (int i = 0; i < _numberOfNodesInline; i++)
        {
            int numInARow = 0;
            
            for (int j = 0; j < _numberOfNodesInline; j++)
            {
                int x, y;
                
                if (isHorizontal)
                {
                    x = j;
                    y = i;
                }
                else
                {
                    x = i;
                    y = j;
                }
                // Count pieces in a row
                if (board[x, y] == null || board[x, y].tag != pieceTag || j == _numberOfNodesInline - 1)
                {
                    // Save number to be countet at the end (setting counter to 0 and fulfilling requierment numInARow > 2)
                    // include last tile if row isn't interrupted
                    int firstOffset;
                    int endOffset;
                    // A last cell that still matches joins the run, with offsets starting at 0;
                    // otherwise the breaking cell is skipped with offset 1. On the 5-wide line B A
                    // A A A, j = 4 gives a run of 4 and collects cells 4 down to 1.
                    if (board[x, y] != null && board[x, y].tag == pieceTag && j == _numberOfNodesInline - 1)
                    {
                        firstOffset = 0;
                        numInARow++;
                        endOffset = numInARow;
                    }
                    else
                    {
                        firstOffset = 1;
                        endOffset = numInARow + 1;
                    }
                    if (numInARow > 2)
                    {
                        for (int n = firstOffset; n < endOffset; n++)
                        {
                            Transform p;
                            if (isHorizontal)
                            {
                                p = board[j - n, i];
                            }
                            else
                            {
                                p = board[i, j - n];
                            }
                            // A piece in both a row run and a column run is queued once, though
                            // each run still scores.
                            if (!_piecesToDestroy.Contains(p))
                            {
                                _piecesToDestroy.Add(p);
                            }
                        }

                        updateScore(numInARow);
                    }
                    numInARow = 0;
                }
                else
                {
                    numInARow++;
                }

            } //End of row/col
        }
    }
    
    /// <summary>
    /// Finds every 2x2 block whose four cells all hold pieceTag, pairing each cell with its right
    /// neighbour and its neighbour at yi - 1. Each block found queues its four pieces and scores as
    /// 4.
    /// </summary>
    private void CheckSquares(Transform[,] board, string pieceTag)
    {
        for (int xi = 0; xi < _numberOfNodesInline - 1; xi++)
        {
            for (int yi = 1; yi < _numberOfNodesInline; yi++)
            {
                if ((board[xi, yi] != null && board[xi, yi].tag == pieceTag) && 
                (board[xi+1, yi] != null && board[xi+1, yi].tag == pieceTag) &&
                (board[xi, yi-1] != null && board[xi, yi-1].tag == pieceTag) &&
                (board[xi+1, yi-1] != null && board[xi+1, yi-1].tag == pieceTag))
                {
                    _piecesToDestroy.Add(board[xi, yi]);
                    _piecesToDestroy.Add(board[xi+1, yi]);
                    _piecesToDestroy.Add(board[xi, yi-1]);
                    _piecesToDestroy.Add(board[xi+1, yi-1]);
                    updateScore(4);
                }
            }
        }
    }

    /// <summary>
    /// Three pieces score 3, and each extra piece doubles the score, giving 3·2^(n-3): a run of 5
    /// scores 12, and a square scores 6.
    /// </summary>
    void updateScore(int piecesOnLine)
    {
        int score = 3;  //Point for 3 pieces destroyed
        if (piecesOnLine > 3)
        {
            for (int i = 0, difference = piecesOnLine - 3; i < difference; i++)
            {
                score *= 2; //Double points for each piece > 3
            }
        }
        ScoreManager.instance.score += score;
    }

    void destoyPieces()
    {
        for (int i = 0; i < _piecesToDestroy.Count; i++)
        {
            // Each queued piece's node is found by position and flipped, and the piece scales out
            // with its collider off, so later board snapshots no longer see it.
            Node node = NodeManager.instance.getNodeFromPosition(_piecesToDestroy[i].position);
            node.GetComponent<NodeDestroyAnimation>().PlayAnimation();
            _piecesToDestroy[i].GetComponent<LegacyAnimationPlayer>().PlayAnimation("PieceScale");
            _piecesToDestroy[i].gameObject.collider2D.enabled = false;
        }

        _pieceListener.FireOnPieceDestroyed();
        _piecesToDestroy.Clear();
    }
}
