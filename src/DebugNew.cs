/*
 * Static logging methods with empty bodies, so calls to them have no effect.
 */
using UnityEngine;

static public class DebugNew  {


    public static void Log(object msg)
    {
    }

    public static void LogError(object msg)
    {
    }

    public static void LogWarning(object msg)
    {
    }

}
