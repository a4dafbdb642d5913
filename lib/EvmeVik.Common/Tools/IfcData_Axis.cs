using Autodesk.Revit.DB;

namespace EvmeVik.Common.Tools
{
    /// <summary>
    /// The axes IFC element data is measured against.
    /// </summary>
    public static class IfcData_Axis
    {
        public static XYZ Vec_z
        {
            get { return XYZ.BasisZ; }
        }
    }
}
