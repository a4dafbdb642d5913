using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes.FixTypes
{
    /// <summary>
    /// The items the fix-types window lists for repair.
    /// </summary>
    public class RepairMissingTypesVM
    {
        public List<ITypeUIDAndUpdate> Items { get; set; } = new List<ITypeUIDAndUpdate>();
    }
}
