/*
 * Holds one part of a workshop view name as the kind of value that part takes, picked from
 * DetailViewNameParameterItemType.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model
{
    /// <summary>
    /// One part of a workshop view name.
    /// </summary>
    public class DetailViewNameParameterItem
    {
        public DetailViewNameParameterItem()
        {
        }

        public DetailViewNameParameterItem(DetailViewNameParameterItemType parameter)
        {
            Parameter = parameter;
        }

        /// <summary>
        /// Left unset by the parameterless constructor, this reads ElementMark, the enum's first
        /// value.
        /// </summary>
        public DetailViewNameParameterItemType Parameter { get; set; }
    }
}
