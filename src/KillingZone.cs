/*
 * Moves the zone upward at speed units per second while LevelManager reports it activated and the
 * game is not over. It deactivates any object named Fire that it touches and kills any Player it
 * touches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KillingZone : MonoBehaviour {

    public float speed;

    private AudioSource audioSource;
    private BoxCollider2D colliderBox;

	void Start ()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        colliderBox = gameObject.GetComponent<BoxCollider2D>();
    }

    void Update ()
    {
        if (!LevelManager.instance.IsKillingZoneActivated)
        {
            return;
        }

        if(LevelManager.GameIsOver)
        {
            return;
        }
        transform.Translate(Vector3.up * Time.deltaTime * speed);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Fire")
        {
            collision.gameObject.SetActive(false);
        }
        Player p = collision.gameObject.GetComponent<Player>();
        if (p != null)
        {
            p.Kill();
            // Turning off the box collider after a kill stops further trigger events from this
            // zone.
            colliderBox.enabled = false;
            audioSource.Play();
        }
    }

}
