namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// A custom join chosen in a configuration, with its definition.
    /// </summary>
    public class CustomConnectionBase
    {
        public CustomConnectionBaseBase Definition { get; set; } = new CustomConnectionBaseBase();
    }
}
