using UnityEngine;

/// <summary>
/// The game's logging helper.
/// </summary>
public static class _Debug
{
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
