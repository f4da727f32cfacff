// Stand-in for TalkingData's player account: the call is logged, and nothing is sent.
using UnityEngine;

public static class TDGAAccount
{
    public static void SetAccount(string accountId)
    {
        Debug.Log("[TalkingData] TDGAAccount.SetAccount(" + accountId + ")");
    }
}
