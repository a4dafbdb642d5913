using Autodesk.Revit.DB;

namespace EvmeVik.ElementExtentions
{
    /// <summary>
    /// What names a parameter, kept so it can be stored in XML: its name, built-in id (INVALID
    /// for a parameter that is not built in) and storage type.
    /// </summary>
    public class ParameterInfoBase
    {
        public string Name { get; set; }
        public BuiltInParameter BuiltinParam { get; set; } = BuiltInParameter.INVALID;
        public int ParameterId { get; set; } = -1;
        public StorageType StorageType { get; set; } = StorageType.None;

        public bool IsBuiltinParameter => BuiltinParam != BuiltInParameter.INVALID;
    }
}
