using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton per scene; a second LevelManager destroys itself in Awake but still runs the rest of
/// Awake on the doomed object.
/// </summary>
public class LevelManager : MonoBehaviour {

    public static LevelManager instance = null;

    public GameObject gameOverUI;
    /// <summary>
    /// Static so Player can read it without a reference; reset to false in Start, so a reloaded
    /// scene starts un-over.
    /// </summary>
    public static bool GameIsOver;
    /// <summary>
    /// Set once by DeclareWinner; keeps repeated EndGame calls from scoring the same round twice.
    /// </summary>
    public bool arePointsAssigned;

    // Both players characters of type Player
    private Player player01;
    private Player player02;

    //Data needed to keep the variables after loading a new scene in build settings
    private string nameLoser;
    /// <summary>
    /// Holds the GameObject name of the loser ("Player01" or "Player02"), not the display name.
    /// </summary>
    public string NameLoser
    {
        get
        {
            return nameLoser;
        }
    }

    //Control that name has been assigned
    private bool namesAssigned;

    private AudioSource audioSoundtrack;

    //Public property
    public string NameOfTheWinnerForCurrentRound { get; private set; }

    //Killing zone variables
    private float countdown = 3f;
    /// <summary>
    /// Seconds left before the killing zone activates; counts down from 3 in Update.
    /// </summary>
    public float Countdown
    {
        get
        {
            return countdown;
        }
    }
    /// <summary>
    /// True once countdown drops below zero, which also stops the decrement in Update.
    /// </summary>
    public bool IsKillingZoneActivated
    {
        get
        {
            return countdown < 0;
        }
    }

    //Methods
    private void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //Sets this as the instance
            instance = this;
        }

        //If instance already exists and it is not this:
        else if (instance != this)
        {
            Destroy(gameObject);    //Destroys the object, thus this instance 

        }

        // Just to make sure for the var's initialization
        // but this should be handled in Start
        namesAssigned = false;
        nameLoser = string.Empty;
        arePointsAssigned = false;
    }

    // Use this for initialization
    private void Start()
    {
        GameIsOver = false;
        // Lets PauseMenu start listening for pause keys.
        GameManager.instance.gameIsRunning = true;
        audioSoundtrack = gameObject.GetComponent<AudioSource>();

        // Get player names using Start
        // instead of Awake as the GameObjects are not initialized yet.
        if (!namesAssigned)
        {
            // Both objects must be named exactly "Player01" and "Player02"; Find returns null
            // otherwise and GetComponent on it throws before the null check below.
            player01 = GameObject.Find("Player01").GetComponent<Player>();
            player02 = GameObject.Find("Player02").GetComponent<Player>();

            if(player01 != null && player02 != null)
            {
                AssignNamePlayers();
            }            
        }

        // Activates the killing zone with delay
        StartCoroutine(ActivateKillingZoneCo());
}

    void Update()
    {
        // Every frame after the round ends the soundtrack is stopped and the countdown freezes.
        if(GameIsOver)
        {
            audioSoundtrack.Stop();
            return;
        }

        //Updates the countdown in order to activate the killing zone
        if(!IsKillingZoneActivated)
        {
            // Example: at 60 fps each frame subtracts about 0.0167, so the zone activates after
            // roughly 180 frames.
            countdown -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Assign name to characters from GameManager level script
    /// </summary>
    public void AssignNamePlayers()
    {
        player01.nameOfThePlayer = GameManager.instance.nameOfPlayer01;
        player02.nameOfThePlayer = GameManager.instance.nameOfPlayer02;

        namesAssigned = true;
    }

    /// <summary>
    /// From the loser name determines which is the winner
    /// by the name. Then assigns points to the winner and
    /// accordingly to the character winner.
    /// Also, updates the public property NameOfTheWinner
    /// </summary>
    private void DeclareWinner()
    {
        // Any loser name other than "Player01" makes player01 the winner.
        if (nameLoser == "Player01")
        {
            // Update round winner and update score
            NameOfTheWinnerForCurrentRound = player02.nameOfThePlayer;
            // Points are keyed by the GameObject name, while the round winner shown uses the
            // display name.
            GameManager.instance.AssignPoints(player02.name);
        }
        else
        {
            // Update round winner and update score
            NameOfTheWinnerForCurrentRound = player01.nameOfThePlayer;
            GameManager.instance.AssignPoints(player01.name);
        }
        
        arePointsAssigned = true;
    }

    IEnumerator ActivateKillingZoneCo()
    {
        // Reads countdown when the coroutine starts, so it waits the full 3 seconds regardless of
        // later decrements.
        yield return new WaitForSeconds(countdown);
        Debug.Log("Killing zone incoming.");
    }

    /// <summary>
    /// Decides the winner then assign points.
    /// Enables game over panel
    /// </summary>
    /// <param name="namePlayerLoser">Name of the loser Game Object (Player01 or Player02)</param>
    public void EndGame(string namePlayerLoser)
    {
        GameIsOver = true;
        // The panel is shown before scoring; UpdateScoreText runs after so it sees the new points.
        gameOverUI.SetActive(true);

        // Assign name loser
        nameLoser = namePlayerLoser;

        // Declare the winner if not declared yet (i.e. cycle restart)
        if(!arePointsAssigned)
        {
            // Only the first knockout in a round awards points; later calls just update nameLoser.
            DeclareWinner();
            gameOverUI.GetComponent<GameOver>().UpdateScoreText();
        }
    }

}
