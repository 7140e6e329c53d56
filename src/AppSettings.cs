/// <summary>
/// Exposes the engine's Application.version as a read-only static string.
/// </summary>
public static class AppSettings
{
    public static string version { get { return UnityEngine.Application.version; } }
}
