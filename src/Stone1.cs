using UnityEngine;

/// <summary>
/// A promotion slot of the menu: the id of the game it shows.
/// </summary>
public class Stone1 : MonoBehaviour
{
    public string GameId;
}
