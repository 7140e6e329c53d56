namespace BrataRen.MergeDragons
{
    /// <summary>
    /// Build-wide switches.
    /// </summary>
    public static class MergeDragonsAppConfig
    {
        public const bool LOCAL_NOTIFICATIONS_ENABLED = true;
    }
}
