/*
 * Writes an exception to Unity's error log through Debug.LogError.
 */
using System;
using UnityEngine;

public static class Logger
{
    public static void LogError(Exception exception)
    {
        Debug.LogError(exception);
    }
}
