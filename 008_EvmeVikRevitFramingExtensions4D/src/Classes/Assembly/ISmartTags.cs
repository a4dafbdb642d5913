using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly
{
    /// <summary>
    /// Places the smart tags a view configuration names on the given views.
    /// </summary>
    public interface ISmartTags
    {
        /// <summary>
        /// Tags the elements (and, apart, the parts) shown in each view by the tagging
        /// configuration of the view's configuration item.
        /// </summary>
        void AddSmartTagsFromViewConfig(List<View> views, AssemblyViewConfig config, Transaction tr, Document doc, UIApplication uiApp, List<Element> elements, List<Element> parts);
    }
}
