/*
 * Sends error messages to Unity's console as errors through Debug.LogError.
 */
using UnityEngine;

namespace RenroRex
{
    public static class GameLog
    {
        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
