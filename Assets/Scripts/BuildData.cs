using UnityEngine;

/// <summary>
/// One cell's data from Data/board.txt.
/// </summary>
[System.Serializable]
public class BuildData
{
    public int cellIndex;
    public CellType type;
    public int buildID;
    /// <summary>
    /// The offering by building level 0 to 4.
    /// </summary>
    public int[] roadToll = new int[5];
}
