/*
 * Fills the game-over screen with the round winner and the running score from LevelManager and
 * GameManager. It also lets the players reload the current scene or open level selection.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public Text winnerNameText;
    public Text scoreText;

    public void UpdateScoreText()
    {
        StartCoroutine(UpdateScoreCo());
    }

    IEnumerator UpdateScoreCo()
    {
        yield return new WaitForSeconds(0.1f);
        winnerNameText.text = LevelManager.instance.NameOfTheWinnerForCurrentRound + " won this round !";
        Debug.Log("score : " + GameManager.instance.Score[0]);
        // Reads as "name1   wins1  -  wins2   name2", for example "A   2  -  1   B".
        scoreText.text = GameManager.instance.nameOfPlayer01 + "   " + GameManager.instance.Score[0] + "  -  " + GameManager.instance.Score[1] + "   " + GameManager.instance.nameOfPlayer02;
        winnerNameText.enabled = true;
        scoreText.enabled = true;
    }

    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void SelectLevel()
    {
        SceneManager.LoadScene("LevelSelection");
    }
}
