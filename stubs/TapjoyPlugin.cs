// Stand-in for the Tapjoy plugin (offer-wall ads): there is no offer server, so a connect request
// is logged and answered failed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
#pragma warning disable 67 // connectCallSucceeded: no server ever answers yes
    public static event Action connectCallSucceeded, connectCallFailed;

    public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
    {
        Debug.Log("Tapjoy: no offer server to connect " + appId + " to");
        if (connectCallFailed != null) connectCallFailed();
    }
}
