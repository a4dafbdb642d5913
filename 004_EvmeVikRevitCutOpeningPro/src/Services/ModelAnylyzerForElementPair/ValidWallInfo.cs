using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair
{
    /// <summary>
    /// A wall a window or door stands in: the wall, the point on it and the window's own point.
    /// </summary>
    public class ValidWallInfo
    {
        public Element Element { get; set; }

        public XYZ Point { get; set; }

        public object AdditionalData { get; set; }
    }
}
