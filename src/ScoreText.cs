using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    public int playerScore;
    private int actualScore;
    public TurnManager tm;
    private Text scoreTxt;

    // Start is called before the first frame update
    void Start()
    {
        scoreTxt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only 1 or 2 select a score; any other value leaves the text at 0.
        if (playerScore == 1)
        {
            actualScore = tm.player1Score;
        }
        if (playerScore == 2)
        {
            actualScore = tm.player2Score;
        }

        scoreTxt.text = actualScore.ToString();
    }
}
