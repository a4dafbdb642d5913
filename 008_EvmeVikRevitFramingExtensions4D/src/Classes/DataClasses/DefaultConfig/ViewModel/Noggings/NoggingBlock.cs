using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The block a nogging row is built as: the custom join of its members.
    /// </summary>
    public class NoggingBlock
    {
        public CustomConnectionBase Block { get; set; } = new CustomConnectionBase();
    }
}
