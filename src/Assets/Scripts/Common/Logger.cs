/*
 * Writes info messages to the Unity console, prefixed with the bracketed type.
 */
using UnityEngine;

/// <summary>
/// 客户端日志
/// </summary>
public class Logger
{
    public static void Info(LoggerType type, string msg)
    {
        Debug.Log("[" + type + "] " + msg);
    }
}
