namespace EvmeVik.Revit.FramingExtensions4D.Classes.Cache.GlobalCache
{
    /// <summary>
    /// Keys of the workshop values kept in GlobalCache.CacheManager.
    /// </summary>
    public static class WorkshopCache
    {
        public const string AllViewTemplatesKey = "Workshop.AllViewTemplates";
        public const string AllScheduleViewTemplatesKey = "Workshop.AllScheduleViewTemplates";
        public const string AllLegendsViewTemplatesKey = "Workshop.AllLegendsViewTemplates";
    }
}
