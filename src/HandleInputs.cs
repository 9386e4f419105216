/*
 * Stores the names the players enter into the shared GameManager, with one handler per player that
 * takes the entered string.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleInputs : MonoBehaviour
{
    public void GetNamePlayer01(string name)
    {
        Debug.Log("You entered " + name);
        GameManager.instance.nameOfPlayer01 = name;
    }

    public void GetNamePlayer02(string name)
    {
        Debug.Log("You entered " + name);
        GameManager.instance.nameOfPlayer02 = name;
    }

}
