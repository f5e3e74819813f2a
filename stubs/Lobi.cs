// Plain stand-in for the Lobi ranking SDK: the ranking view is only logged; SendRanking keeps the best
// score per ranking and answers on a later frame by sending the callback to the named object with
// the APIStatusCode of the send.
using System.Collections.Generic;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
    public static class LobiRankingBridge
    {
        public static void PresentRanking() { Debug.Log("Lobi ranking view"); }
    }

    public static class LobiRankingAPIBridge
    {
        static Dictionary<string, long> best = new Dictionary<string, long>();

        public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
        {
            if (!best.TryGetValue(rankingId, out var old) || score > old) best[rankingId] = score;
            Debug.Log("Lobi send ranking " + rankingId + ": " + score + ", best " + best[rankingId]);
            Engine.Later(() => GameObject.Find(gameObjectName)?.SendMessage(callbackMethodName, APIStatusCode.Success));
        }
    }
}
