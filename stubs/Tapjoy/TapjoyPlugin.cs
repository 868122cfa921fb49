// Stand-in for the Tapjoy plugin: prints the connect request instead of reaching Tapjoy.
using UnityEngine;

public static class TapjoyPlugin
{
    public static void RequestTapjoyConnect(string appId, string secretKey)
    {
        Debug.Log("Tapjoy: RequestTapjoyConnect app " + appId);
    }
}
