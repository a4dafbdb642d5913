using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// The framing tool finds a workshop view through what the view was made from (its persisted
    /// info): same kind, layer, template and view number.
    /// </summary>
    public static class FramingViewSearchExtensions
    {
        public static T FindFramingViewEqualToView<T>(this List<T> views, T view) where T : View
        {
            var info = AssemblyViewInfo.GetPersisted(view);
            return views.Find(x => UniqueComparer.IsEqualFraming(info, AssemblyViewInfo.GetPersisted(x), view, x));
        }

        public static View FindFramingViewEqualToConfig(this List<View> views, IViewConfigItem configItem)
        {
            var info = new AssemblyViewInfo(configItem, true);
            return views.Find(x => UniqueComparer.IsEqualFraming(AssemblyViewInfo.GetPersisted(x), info, x, null));
        }
    }
}
