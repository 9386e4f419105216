using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Input axis and button names default to player one's; set them per instance for the second
/// player.
/// </summary>
public class Player : IPlayersStats
{
    public bool IsDead { get; private set; }
    private bool isFacingRight;
    private CharacterController2D controller;
    private float normalizedHorizontalSpeed;
    public GameObject arm;
    /// <summary>
    /// Decremented every frame but never checked or reset, so it only grows more negative.
    /// </summary>
    private float canHit;
    private Animator animator;
    private SpriteRenderer imagePlayer;

    public AudioClip audioPunchFace;
    public AudioClip audioPunchAir;
    private AudioSource audioSource;

    public float maxSpeed = 8;
    public float speedAccelerationOnGround = 10f;
    public float speedAccelerationInAir = 5f;

    #region Controls

    public string jumpButton = "Jump_P1";
    public string horizontalCtrl = "Horizontal_P1";
    public string hitButton = "Fire_P1";

    #endregion


    private void Start()
    {
        controller = GetComponent<CharacterController2D>();
        imagePlayer = gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>();
        // A negative x scale means the sprite starts facing left.
        isFacingRight = transform.localScale.x > 0;
        IsDead = false;
        animator = GetComponent<Animator>();
        audioSource = gameObject.GetComponent<AudioSource>();
    }


    private void Update()
    {

        // Stop updating the game if game is over (i.e. dead of a character)
        if (LevelManager.GameIsOver)
            return;
        
        // Frames after game over skip all input and movement, so fighters freeze in place.
        canHit -= Time.deltaTime;

        // update our animator state
        animator.SetBool("isGrounded", controller.State.IsGrounded);
        
        if (!IsDead)
        {
            // read the player's input
            HandleInput();
        }

        // Ground uses the higher rate, so direction changes are sharper than in the air.
        var smoothedMovementFactor = controller.State.IsGrounded ? speedAccelerationOnGround : speedAccelerationInAir; //how fast do we change direction?

        if(IsDead)
        {
            // If dead: stop the character
            controller.SetHorizontalForce(0);
        }
        else
        {
            // Set horizontal speed smoothly
            controller.SetHorizontalForce(Mathf.Lerp(controller.Velocity.x, normalizedHorizontalSpeed * maxSpeed, Time.deltaTime * smoothedMovementFactor));
        }
        
    }

    /// <summary>
    /// Handles keyboard and mouse inputs
    /// </summary>
    private void HandleInput()
    {
        // GetAxis is smoothed, so values ramp between -1 and 1 instead of jumping.
        normalizedHorizontalSpeed = Input.GetAxis(horizontalCtrl);

        animator.SetFloat("Speed", Mathf.Abs(normalizedHorizontalSpeed));

        if (normalizedHorizontalSpeed > 0 && !isFacingRight)
        {
            Flip();
        }

        else if (normalizedHorizontalSpeed < 0 && isFacingRight)
        {
            Flip();
        }

        // we can only jump whilst grounded
        if (controller.CanJump && Input.GetButtonDown(jumpButton))
        {
            controller.Jump();
        }


        // A press while the arm is still out is ignored, so punches never overlap.
        if (Input.GetButtonDown(hitButton) && !arm.activeSelf)
        {
            Hit();
        }
    }

    /// <summary>
    /// Calls Hit coroutine
    /// </summary>
    void Hit()
    {
            StartCoroutine(HitCo());
    }

    IEnumerator HitCo()
    {
        // Animates the attack for 0.1 seconds with enabling the arm gameobject
        // Then disables the arm gameobject and recovers the Idle sprite

        // Animation:
        imagePlayer.enabled = false;
        // The arm object must carry a Hit component, which sets otherPlayerHit during the 0.1 s
        // window.
        arm.SetActive(true);
        // Scaled time, so a punch paused mid-swing stays out until unpaused.
        yield return new WaitForSeconds(0.1f);

        // Play sound
        if (arm.transform.GetComponent<Hit>().otherPlayerHit)
        {   
            // If attack hits the other playe
            audioSource.clip = audioPunchFace;

            // Reset otherPlayerHit boolean to false (i.e. default)
            arm.transform.GetComponent<Hit>().otherPlayerHit = false;
        }
        else
        {
            // Sound played if the attack does not hit the other player
            audioSource.clip = audioPunchAir;
        }
        audioSource.Play();

        // Back to idle
        arm.SetActive(false);
        imagePlayer.enabled = true;


    }

    /// <summary>
    /// Trick to flip the Player character in the x axis (horizontal axis)
    /// </summary>
    private void Flip()
    {
        // Flip character      
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z); //flip variable direction (sprite)
        // Recomputed from the scale rather than toggled, keeping it in sync with the actual
        // orientation.
        isFacingRight = transform.localScale.x > 0;
    }

    /// <summary>
    /// Displays death animation and set the controls ineffective
    /// </summary>
    public void Kill()
    {
        // Collisions and the collider are turned off so the body falls through the level after the
        // upward push.
        controller.HandleCollisions = false;
        GetComponent<Collider2D>().enabled = false;
        IsDead = true;
        controller.AddForce(new Vector2(0, 4f));

        // Get LevelManager to end level
        LevelManager.instance.EndGame(gameObject.name);
    }
}
