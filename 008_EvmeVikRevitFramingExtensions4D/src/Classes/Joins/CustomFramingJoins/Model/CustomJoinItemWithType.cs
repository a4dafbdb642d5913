using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// A member of a custom join with the type it is placed with.
    /// </summary>
    public class CustomJoinItemWithType
    {
        public CustomJoinItem JoinItemDefinition { get; set; } = new CustomJoinItem();

        public SerializedType TypeDefinition { get; set; } = new SerializedType();
    }
}
