/*
 * Keeps this object at a fixed offset from a followed transform each frame and writes the followed
 * Player's name into a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FollowObject : MonoBehaviour
{
    public Vector2 offset;
    public Transform following;
    public Text playersName;
    private string followingName;

    private bool areNamesAssigned;

    void Start()
    {
        areNamesAssigned = false;
    }

    public void Update()
    {
        transform.position = following.transform.position + (Vector3)offset;

        if (!areNamesAssigned)
        {
            // Requires a Player component on the followed object.
            followingName = following.GetComponent<Player>().nameOfThePlayer;
            playersName.text = followingName;
        }
    }
}
