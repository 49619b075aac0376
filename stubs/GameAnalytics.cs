// Stand-in for the GameAnalytics SDK: a design event is logged and kept in a list.
using System.Collections.Generic;
using UnityEngine;

public static class GameAnalytics
{
    public static List<string> sent = new List<string>();

    public static void NewDesignEvent(string eventName)
    {
        Debug.Log("GameAnalytics: design event " + eventName);
        sent.Add(eventName);
    }
}
