/*
 * Component holding a single player name string.
 */
using UnityEngine;

public class IPlayersStats : MonoBehaviour
{
    public string nameOfThePlayer;
}
