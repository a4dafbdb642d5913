namespace EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost
{
    /// <summary>
    /// The result of checking a host before it is framed.
    /// </summary>
    public class ValidationResult
    {
        public bool IsValid { get; set; }
    }
}
