using UnityEngine;

public partial class BuyBtn : MonoBehaviour {

    public void OnClick()
    {
        // ObjName, FunName and ValName are passed through unchanged as the callback target for the
        // purchase result.
        AppStore.BuySomething(IapID, ObjName, FunName, ValName);
    }
}
