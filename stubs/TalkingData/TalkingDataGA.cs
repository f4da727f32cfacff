// Stand-in for TalkingData's game analytics SDK: each call is logged with all that it was given, and nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("[TalkingData] TalkingDataGA.OnStart(" + appId + ", " + channelId + ")");
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string data = parameters == null ? "null" : "{" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}";
        Debug.Log("[TalkingData] TalkingDataGA.OnEvent(" + actionId + ", " + data + ")");
    }
}
