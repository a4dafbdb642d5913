using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.NRound
{
    /// <summary>
    /// Divides a part along splitting curves.
    /// </summary>
    public interface IPartSplitter
    {
        PartMaker Split(Part part, List<SplittingCurve> splitCurves);
    }
}
