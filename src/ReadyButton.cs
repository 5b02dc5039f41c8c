/*
 * Shows each player's ready text. Once both players have raised enableReadyB, it starts the action
 * turn by setting the shared flag, activating every Piece in the scene and restoring both players'
 * moves.
 */
using UnityEngine;

public class ReadyButton : MonoBehaviour
{
    private Piece[] pieces;
    public Player player1Obj;
    public Player2 player2Obj;

    public GameObject p1ReadyTxt;
    public GameObject p2ReadyTxt;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (player1Obj.enableReadyB)
        {
            p1ReadyTxt.SetActive(true);
        }
        else
        {
            p1ReadyTxt.SetActive(false);
        }

        if (player2Obj.enableReadyB)
        {
            p2ReadyTxt.SetActive(true);
        }
        else
        {
            p2ReadyTxt.SetActive(false);
        }

        if (player1Obj.enableReadyB == true && player2Obj.enableReadyB == true)
        {
            p2ReadyTxt.SetActive(false);
            p1ReadyTxt.SetActive(false);

            TurnManager.actionTurn = true;

            // Runs every frame while both players stay ready; pieces that have already stopped
            // keep alreadyMoved set, so reactivation does not move them.
            pieces = FindObjectsOfType<Piece>();
            for (int i = 0; i < pieces.Length; i++)
            {
                pieces[i].activated = true;
            }

            player1Obj.ResetMoves();
            player2Obj.ResetMoves();
        }
    }
}
