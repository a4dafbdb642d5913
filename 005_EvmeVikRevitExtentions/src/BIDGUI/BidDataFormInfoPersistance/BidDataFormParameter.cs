using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.BIDGUI.BidDataFormInfoPersistance
{
    /// <summary>
    /// A parameter column as saved: enough to find the parameter on an element again.
    /// </summary>
    public class BidDataFormParameter
    {
        public string Name { get; set; }

        public StorageType StorageType { get; set; }

        public int ParameterId { get; set; }
    }
}
