/*
 * Keeps one GameManager alive across scene loads, holding both players' names and the round tally.
 * AssignPoints counts a round for the named winner and rebuilds Score as [player 1 wins, player 2
 * wins].
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    public string nameOfPlayer01;
    public string nameOfPlayer02;

    private Player player01;
    private Player player02;

    public bool gameIsRunning = false;

    List<int> score = new List<int>();
    public List<int> Score { get { return score; } }

    private int roundWonByPlayer01;
    private int roundWonByPlayer02;

    private void Awake()
    {
        if (instance == null)
        {
            // A later copy of this component destroys its own GameObject, which leaves the first
            // one as the shared instance.
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        gameIsRunning = false;
        roundWonByPlayer01 = roundWonByPlayer02 = 0;
        score = new List<int> { roundWonByPlayer01, roundWonByPlayer02 };
    }

    void Update()
    {
        if(!gameIsRunning)
        {
            return;
        }

        Debug.Log("score = " + score);
        
    }

    //Called when new point
    public void AssignPoints(string nameWinner)
    {
        // Any name other than exactly "Player01" counts as a win for the second player.
        if(nameWinner == "Player01")
        {
            roundWonByPlayer01++;
        }
        else
        {
            roundWonByPlayer02++;
        }
        score = new List<int> { roundWonByPlayer01, roundWonByPlayer02 };
    }
}
