using UnityEngine;

/// <summary>
/// A temple chosen for the board: its card art is GameData.spx_cards[index].
/// </summary>
public class TempleBean
{
    public int index;
}
