namespace EvmeVik.Repository.Configuration
{
    /// <summary>
    /// Whether a configuration window opens to create a configuration or to edit a given one.
    /// </summary>
    public enum FormState
    {
        New,
        Edit
    }
}
