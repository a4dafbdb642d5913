namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// How loading a family file ended.
    /// </summary>
    public enum LoadFamilyResult
    {
        None = 0,
        Loaded,
        AlreadyLoaded,
        FileNotFound,
        Failed
    }
}
