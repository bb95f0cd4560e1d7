using UnityEngine;

/// <summary>
/// One cell of the board: column CellX, row CellY.
/// </summary>
public class GroundBlock : MonoBehaviour
{
    public int CellX, CellY;
}
