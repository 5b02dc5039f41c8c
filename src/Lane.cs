/*
 * Tracks which player's pieces sit in one lane and settles them when TurnManager calls
 * MixAndMatch. OnTriggerEnter2D files each entering piece into a per-player list and raises
 * piecesInLane. MixAndMatch destroys opposing pieces in pairs and restarts the survivors through
 * RepositionPieces. CheckFullLane then scores any side holding five or more pieces. The lists and
 * the counter must change together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lane : MonoBehaviour
{
    public TurnManager tm;

    /// <summary>
    /// Count of both lists combined; CheckFullLane reads it first to skip any lane holding fewer
    /// than five pieces.
    /// </summary>
    private int piecesInLane;
    private List<GameObject> lanePieces1;
    private List<GameObject> lanePieces2;

    private bool repositionP = false;

    // Start is called before the first frame update
    void Start()
    {
        piecesInLane = 0;

        lanePieces1 = new List<GameObject>();
        lanePieces2 = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each side holding five or more pieces earns one point on TurnManager and loses all of its
    /// pieces.
    /// </summary>
    void CheckFullLane()
    {
        if (piecesInLane >= 5)
        {
            if (lanePieces1.Count >= 5)
            {
                tm.player1Score++;
                for (int i = 0; i < lanePieces1.Count; i++)
                {
                    Destroy(lanePieces1[i].gameObject);
                    piecesInLane--;
                }

                lanePieces1.RemoveRange(0, lanePieces1.Count);
            }

            if (lanePieces2.Count >= 5)
            {
                tm.player2Score++;
                for (int i = 0; i < lanePieces2.Count; i++)
                {
                    Destroy(lanePieces2[i].gameObject);
                    piecesInLane--;
                }

                lanePieces2.RemoveRange(0, lanePieces2.Count);
            }
        }
    }

    /// <summary>
    /// Cancels pieces one for one, oldest first. Example: three player-1 pieces against one
    /// player-2 piece destroys one pair, leaves two player-1 pieces, and drops piecesInLane from 4
    /// to 2. A side facing an empty side loses nothing.
    /// </summary>
    public void MixAndMatch()
    {
        if (lanePieces1.Count > 0 || lanePieces2.Count > 0)
        {
            // Equal counts clear the whole lane, leaving both lists empty so the branches below do
            // nothing.
            if (lanePieces1.Count == lanePieces2.Count)
            {
                for (int i = 0; i < lanePieces1.Count; i++)
                {
                    Destroy(lanePieces1[i].gameObject);
                    Destroy(lanePieces2[i].gameObject);
                }

                lanePieces1.RemoveRange(0, lanePieces1.Count);
                lanePieces2.RemoveRange(0, lanePieces2.Count);

                piecesInLane = 0;
            }
            if (lanePieces1.Count > lanePieces2.Count)
            {
                if (lanePieces2.Count != 0)
                {
                    repositionP = true;
                }
                for (int i = 0; i < lanePieces2.Count; i++)
                {
                    Destroy(lanePieces1[i].gameObject);
                    Destroy(lanePieces2[i].gameObject);
                }

                // Saved before RemoveRange empties the list the count came from.
                int removedPairs = lanePieces2.Count;
                // lanePieces1 is trimmed first because its count argument is read from
                // lanePieces2, which must still be intact.
                lanePieces1.RemoveRange(0, lanePieces2.Count);
                lanePieces2.RemoveRange(0, lanePieces2.Count);

                piecesInLane -= (removedPairs * 2);

                if (repositionP)
                {
                    StartCoroutine(RepositionPieces());
                }
            }

            else if (lanePieces1.Count < lanePieces2.Count)
            {
                if (lanePieces1.Count != 0)
                {
                    repositionP = true;
                }
                for (int i = 0; i < lanePieces1.Count; i++)
                {
                    Destroy(lanePieces1[i].gameObject);
                    Destroy(lanePieces2[i].gameObject);
                }

                int removedPairs = lanePieces1.Count;
                // Mirror order: lanePieces2 goes first while lanePieces1 still holds the pair
                // count.
                lanePieces2.RemoveRange(0, lanePieces1.Count);
                lanePieces1.RemoveRange(0, lanePieces1.Count);

                piecesInLane -= (removedPairs * 2);

                if (repositionP)
                {
                    StartCoroutine(RepositionPieces());
                }
            }
        }

        // Scoring follows cancellation, so only unmatched pieces count toward the five.
        CheckFullLane();
    }

    /// <summary>
    /// Sets each remaining piece that did not stop on the midline moving again, 0.2 seconds apart,
    /// player 1's pieces before player 2's.
    /// </summary>
    IEnumerator RepositionPieces()
    {
        for (int i = 0; i < lanePieces1.Count; i++)
        {
            if (!lanePieces1[i].GetComponent<Piece>().isMid)
            {
                lanePieces1[i].GetComponent<Piece>().activated = true;
                lanePieces1[i].GetComponent<Piece>().alreadyMoved = false;
                yield return new WaitForSeconds(0.2f);
            }
        }
        for (int i = 0; i < lanePieces2.Count; i++)
        {
            if (!lanePieces2[i].GetComponent<Piece>().isMid)
            {
                lanePieces2[i].GetComponent<Piece>().activated = true;
                lanePieces2[i].GetComponent<Piece>().alreadyMoved = false;
                yield return new WaitForSeconds(0.2f);
            }
        }
        repositionP = false;
    }

    /// <summary>
    /// A piece whose belongsToPlayer is anything other than 1 or 2 is neither listed nor counted.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Piece"))
        {
            if (col.GetComponent<Piece>().belongsToPlayer == 1)
            {
                lanePieces1.Add(col.gameObject);
                piecesInLane++;
            }

            if (col.GetComponent<Piece>().belongsToPlayer == 2)
            {
                lanePieces2.Add(col.gameObject);
                piecesInLane++;
            }
        }
    }
}
