/*
 * Click handler that passes its four serialized string fields unchanged to AppStore.BuySomething.
 */
using UnityEngine;

public class BuyBtn : MonoBehaviour {
    public string IapID;
    public string ObjName;
    public string FunName;
    public string ValName;

    public void OnClick()
    {
        AppStore.BuySomething(IapID, ObjName, FunName, ValName);
    }
}
