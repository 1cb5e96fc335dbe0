/*
 * Lobby panels: Awake publishes the instance, closeAdsAll hides every ad object, and the close
 * button hides the unlock panel.
 */
using UnityEngine;

public class LobbyControl : MonoBehaviour
{
    public static LobbyControl instance;
    //解锁自定义面板
    public GameObject go_unlockCustom;
    //广告
    public GameObject[] go_ads;

    void Awake()
    {
        instance = this;
    }

    public void closeAdsAll()
    {
        for (int i = 0; i < go_ads.Length; i++)
        {
            go_ads[i].SetActive(false);
        }
    }

    public void OnClick_CloseUnlockCustom()
    {
        go_unlockCustom.SetActive(false);
    }
}
