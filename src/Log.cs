/*
 * Calls to DeLog are removed at compile time unless ENABLE_LOG is defined.
 */
using System.Diagnostics;
using UnityEngine;

public class Log
{

    [Conditional("ENABLE_LOG")]
    public static void DeLog(string message)
    {
        UnityEngine.Debug.Log(message);
    }

}
