using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util
{
    /// <summary>
    /// The member (or detail) types a framing configuration chooses from, kept for the command,
    /// with the type filter the user last applied to them.
    /// </summary>
    public class BeamTypesCahce
    {
        public TypesFilter LastSeenTypesFilter { get; set; }

        public List<FamilySymbol> Types { get; set; } = new List<FamilySymbol>();
    }
}
