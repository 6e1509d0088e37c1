/*
 * Registers an empty method that Unity calls once at startup.
 */
using UnityEngine;

public static class LorvitorInitializePlayerAI
{
    [RuntimeInitializeOnLoadMethod]
    static void RunPlayerAI()
    {
    }

}
