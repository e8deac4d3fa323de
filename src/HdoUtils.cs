/*
 * Sends a debug message to the log through Debug.Log.
 */
using UnityEngine;

public static class HdoUtils
{
    public static void HdoDebugOut(string message)
    {
        Debug.Log(message);
    }
}
