namespace EvmeVik.Global
{
    /// <summary>
    /// What a configuration lookup is run for: executing, checking and reporting, collecting
    /// rejected settings, adding missing settings, or a special case of the opening tools.
    /// </summary>
    public enum PerformAction
    {
        Execute,
        CheckAndShowErrorMessage,
        GetRejectedSettings,
        AddMissingSettings,
        FromConfigPage,
        DoubleOpening,
        OPENING_INCREMENT_SELECTED
    }
}
