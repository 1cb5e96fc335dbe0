/*
 * Sends purchase requests to the current Android activity and applies their results: onbilling
 * posts a call to the activity's pay method, and successCallBack turns a string index into a
 * GameData unlock, then saves.
 */
using UnityEngine;
public class SdkContorl : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one kept.
    /// </summary>
    public static SdkContorl instance;
    public void Awake()
    {
        instance = this;
    }
    public static void onbilling(int index)
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The pay call is posted through runOnUiThread, so it runs on Android's UI thread.
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            curActivity.Call("pay", index);
        }));

    }
    public void successCallBack(string index)
    {
        // int.Parse throws on non-numeric text; indices other than 0 or 1 change nothing but still
        // save.
        int indexInt = int.Parse(index);
        if (indexInt == 0)
        {
            if (LobbyControl.instance)
            {
                LobbyControl.instance.closeAdsAll();
            }
            GameData.isDisAds = 1;
        }
        else if (indexInt == 1)
        {
            if (LobbyControl.instance)
            {
                LobbyControl.instance.go_unlockCustom.SetActive(false);
                LobbyControl.instance.OnClick_CloseUnlockCustom();
            }
            GameData.isUnlockCustom = 1;
        }
        GameData.saveGameData();
    }
    public static string[] iap_ = {"lds_ldsopoly_remove_ads", "lds_ldsopoly_unlock_costom" };
}
