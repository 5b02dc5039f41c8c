/*
 * Lets player 1 place and take back pieces during the management turn. The cursor snaps between
 * lane heights on the vertical axis. D spawns a piece left of the cursor and A destroys the most
 * recent one, costing or refunding one move each. Q with no moves left raises enableReadyB, which
 * ReadyButton reads to start the action turn.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [Tooltip("Player one or two")]
    public int playerID;
    [SerializeField]
    [Tooltip("Number of moves the player has this round")]
    private int moves;
    private int initialMoves;
    public int cursorPosition;
    public GameObject[] lanes;
    public GameObject piecePrefab;
    /// <summary>
    /// Filled from the last index down, so right after a spawn spawnedPieces[moves] is the piece
    /// just created.
    /// </summary>
    private GameObject[] spawnedPieces;

    /// <summary>
    /// Debounce that allows one lane step per push of the vertical axis and is cleared once the
    /// axis returns to zero.
    /// </summary>
    private bool axisCD;

    public bool enableReadyB;

    // Start is called before the first frame update
    void Start()
    {
        initialMoves = moves;
        spawnedPieces = new GameObject[moves];
    }

    // Update is called once per frame
    void Update()
    {
        if (TurnManager.managementTurn)
        {
            PlayerTurn();

            if (moves <= 0)
            {
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    enableReadyB = true;
                }
            }
            else
            {
                enableReadyB = false;
            }
        }
    }

    void PlayerTurn()
    {
        //Lane movement
        if (Input.GetAxisRaw("Vertical") > 0 && !axisCD)
        {
            axisCD = true;

            // Moving up wraps from the first lane to the last; with three lanes, cursor 0 becomes
            // 2.
            int index = cursorPosition - 1;

            if (index < 0)
            {
                index = lanes.Length - 1;
            }

            transform.position = new Vector3(transform.position.x, lanes[index].transform.position.y, transform.position.z);
            cursorPosition = index;
        }

        if (Input.GetAxisRaw("Vertical") < 0 && !axisCD)
        {
            axisCD = true;

            int increase = cursorPosition + 1;

            if (increase > lanes.Length-1)
            {
                increase = 0;
            }

            transform.position = new Vector3(transform.position.x, lanes[increase].transform.position.y, transform.position.z);
            cursorPosition = increase;
        }

        if (Input.GetAxisRaw("Vertical") == 0)
        {
            axisCD = false;
        }

        //Spawning pieces
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (moves > 0)
            {
                float offset = 0.65f;
                Vector3 newPos = new Vector3(transform.position.x - offset, transform.position.y, transform.position.z);
                spawnedPieces[moves - 1] = Instantiate(piecePrefab, newPos, Quaternion.identity);
                spawnedPieces[moves - 1].GetComponent<Piece>().belongsToPlayer = playerID;
                moves--;

                // Walks from the highest index down and pushes the new piece one more offset left
                // for each stacked piece it matches. Example with three moves: the third piece
                // starts at x-0.65, matches index 2 and moves to x-1.3, then matches index 1 and
                // ends at x-1.95.
                for (int i = spawnedPieces.Length-1 ; i >= 0 ; i--)
                {
                    if (spawnedPieces[i] != null)
                    {
                        if (spawnedPieces[moves].transform.position == spawnedPieces[i].transform.position && moves != i)
                        {
                            Vector3 position = new Vector3(spawnedPieces[moves].transform.position.x - offset, transform.position.y, transform.position.z);
                            spawnedPieces[moves].transform.position = position;
                        }
                    }
                }
            }
        }

        //Destroying pieces
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Refunds only while a spent move exists, meaning moves is below the array length.
            if (moves + 1 <= spawnedPieces.Length)
            {
                if (spawnedPieces[moves] != null)
                {
                    Destroy(spawnedPieces[moves].gameObject);
                    moves++;
                }
            }
        }
    }

    public void ResetMoves()
    {
        moves = initialMoves;
    }
}
