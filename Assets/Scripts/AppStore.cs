/*
 * Static entry points for restoring, buying and checking purchases; each body here runs no code.
 */
using UnityEngine;

public class AppStore : MonoBehaviour {

    //恢复
    public static void RestoreBuy()
    {
    }
    
    //购买
    public static void BuySomething(string PID,string ObjName,string FunName, string ValName)
    {
    }

    public static void CanPurchase()
    {
    }
}
