/*
 * Switches the game between a management turn, when players place pieces, and an action turn, when
 * pieces move, through two static flags that other scripts read and set. Once six pieces have
 * reported stopping, MathTime lets every lane cancel and score. CheckWin then either declares a
 * winner or hands control back to the management turn.
 */
using UnityEngine;

public class TurnManager : MonoBehaviour
{
    public static bool managementTurn;
    public static bool actionTurn;

    private Lane[] lanes;

    [HideInInspector]
    public int piecesInLanes;

    [HideInInspector]
    public int player1Score;
    [HideInInspector]
    public int player2Score;

    public static int playerMoves;

    public GameObject player1Wins;
    public GameObject player2Wins;

    private bool gameWon = false;

    public SceneControl sceneManager;

    private void Start()
    {
        lanes = FindObjectsOfType<Lane>();

        player1Score = 0;
        player2Score = 0;

        playerMoves = 3;

        managementTurn = true;
        actionTurn = false;
    }

    private void Update()
    {
        if (gameWon && Input.anyKeyDown)
        {
            sceneManager.GoToMainMenu();
        }
        if (actionTurn)
        {
            managementTurn = false;

            // Raised by Piece on each piece's first stop.
            if (piecesInLanes == 6)
            {
                MathTime();
            }
        }
        if (managementTurn)
        {
            
        }
    }

    void MathTime()
    {
        for (int i = 0; i < lanes.Length; i++)
        {
            lanes[i].MixAndMatch();
        }

        piecesInLanes = 0;
        // Integer Random.Range excludes the upper bound, so this gives 2 or 3.
        playerMoves = Random.Range(2, 4);
        CheckWin();
    }

    void CheckWin()
    {
        // A tie never wins; a player needs at least five points and the lead.
        if (player1Score != player2Score)
        {
            if (player1Score >= 5 && player1Score > player2Score)
            {
                player1Wins.SetActive(true);
                gameWon = true;
            }

            else if (player2Score >= 5)
            {
                player2Wins.SetActive(true);
                gameWon = true;
            }
        }

        managementTurn = true;
        actionTurn = false;
    }
}
