// Stand-in for TalkingData's missions (levels): each call is logged, and nothing is sent.
using UnityEngine;

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("[TalkingData] TDGAMission.OnBegin(" + missionId + ")");
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("[TalkingData] TDGAMission.OnCompleted(" + missionId + ")");
    }

    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("[TalkingData] TDGAMission.OnFailed(" + missionId + ", " + cause + ")");
    }
}
