// Stand-in for the PlayHaven SDK (content placements): a request is logged and kept in a list.
using System.Collections.Generic;
using UnityEngine;

public static class PlayHaven
{
    public static List<string> requested = new List<string>();

    public static void RequestContent(string placement)
    {
        Debug.Log("PlayHaven: content requested for " + placement);
        requested.Add(placement);
    }
}
