/*
 * Holds the temple card sprites and two static flags; Awake fills the shared temple list with one
 * entry per card, and saveGameData writes the flags to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour
{
    public static GameData instance;
    //神殿卡牌
    public Sprite[] spx_cards;
    /// <summary>
    /// By buildID; left empty, every temple in order.
    /// </summary>
    public static List<TempleBean> selectTempleList = new List<TempleBean>();
    public static int isDisAds;
    public static int isUnlockCustom;

    void Awake()
    {
        instance = this;
        // The list is static, so it is filled only while empty: with 22 sprites it gets indices 0
        // to 21.
        if (selectTempleList.Count == 0)
        {
            for (int i = 0; i < spx_cards.Length; i++)
            {
                selectTempleList.Add(new TempleBean { index = i });
            }
        }
    }

    public static void saveGameData()
    {
        PlayerPrefs.SetInt("isDisAds", isDisAds);
        PlayerPrefs.SetInt("isUnlockCustom", isUnlockCustom);
        PlayerPrefs.Save();
    }
}
