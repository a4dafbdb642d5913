using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// One view of a workshop configuration as the view code needs it (assembly views and smart
    /// views alike): what kind of view, of which layer, its number among views of that kind, its
    /// name and template.
    /// </summary>
    public interface IViewConfigItem
    {
        RevitAssemblyViewType AssemblieViewType { get; set; }

        FrameLayerType LayerType { get; set; }

        AssemblyViewViewNumberId ViewNumber { get; set; }

        string ViewName { get; set; }

        ViewTemplateConfigItem ViewTemplate { get; set; }

        /// <summary>
        /// Names the view prefix + name; false when the view does not end up with that name.
        /// </summary>
        bool SetViewName(View view, string name, string viewNamePrefix = "", bool tryToSetOtherNameIfFailedToSetPassedOne = false, bool addErrorsToLog = true);
    }
}
