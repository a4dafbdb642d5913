namespace EvmeVik.Revit.FramingExtensions4D.Classes.Cache.GlobalCache
{
    /// <summary>
    /// The cache shared by the framing tools for the session.
    /// </summary>
    public static class GlobalCache
    {
        public static CacheManager CacheManager { get; } = new CacheManager();
    }
}
