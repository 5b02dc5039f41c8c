/*
 * Moves one player's piece horizontally once it is activated and keeps its sprite hidden until
 * then. It stops at the first midline or piece it meets and reports that first stop to
 * TurnManager.
 */
using UnityEngine;

public class Piece : MonoBehaviour
{
    public int belongsToPlayer;

    [HideInInspector]
    public bool activated;
    private int speed;

    private bool canCollide;
    public bool alreadyMoved;

    public bool isMid;

    private SpriteRenderer pieceSR;

    // Start is called before the first frame update
    void Start()
    {
        pieceSR = GetComponent<SpriteRenderer>();
        pieceSR.enabled = false;

        speed = 3;
        // Player 2 pieces travel left and player 1 pieces travel right, both at 3 units per
        // second.
        if (belongsToPlayer == 2)
        {
            speed = -speed;
        }

        canCollide = true;
    }

    private void FixedUpdate()
    {
        if (activated && !alreadyMoved)
        {
            pieceSR.enabled = true;

            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Lane"))
        {
        }
        if (col.CompareTag("MidLine") || col.CompareTag("Piece"))
        {
            activated = false;
            alreadyMoved = true;

            // canCollide makes each piece add to TurnManager.piecesInLanes only once, however many
            // collisions follow.
            if (canCollide)
            {
                canCollide = false;
                GameObject.Find("TurnManager").GetComponent<TurnManager>().piecesInLanes++;
            }
        }
        if (col.CompareTag("MidLine"))
        {
            isMid = true;
        }
    }
}
