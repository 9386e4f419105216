/*
 * Pushes any Player-tagged object that enters this trigger sideways through its
 * CharacterController2D, in the direction of the parent's horizontal scale. otherPlayerHit records
 * whether the last object to enter was a player.
 */
using UnityEngine;
using UnityEngine.U2D;

public class Hit : MonoBehaviour
{
    private CharacterController2D controller;
    public bool otherPlayerHit;
    public int hitIntensity = 30;

    private void Start()
    {
        controller = transform.parent.GetComponent<CharacterController2D>();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject colliderGameObject = collision.gameObject;
        Debug.Log(colliderGameObject);
        if (colliderGameObject != null && colliderGameObject.tag == "Player")
        {
            CharacterController2D ctrl = colliderGameObject.GetComponent<CharacterController2D>();
            // With hitIntensity 30, a parent scale x of -1 gives a force of (-30, 0).
            ctrl.AddForce(new Vector2(transform.parent.localScale.x * hitIntensity, 0));
            otherPlayerHit = true;
        }
        else
        {
            otherPlayerHit = false;
        }
    }

}
