using UnityEngine;

public class MidLine : MonoBehaviour
{
    private int pieceCounter;

    // Start is called before the first frame update
    void Start()
    {
        pieceCounter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Six piece entries start an action turn, but only outside the management turn.
        if (pieceCounter >= 6 && !TurnManager.managementTurn)
        {
            TurnManager.actionTurn = true;

            pieceCounter = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Piece"))
        {
            pieceCounter++;
        }
    }
}
