using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// Hides in workshop views what they are not to show.
    /// </summary>
    public static class ViewSectionHidingUtils
    {
        /// <summary>
        /// In each view the configuration has an item for, hides the elements drawn there that
        /// isVisible refuses.
        /// </summary>
        public static void HideViewsInAllAssemblyViews(AssemblyViewConfig config, Document doc, List<View> views, Func<View, Element, bool> isVisible)
        {
            foreach (var view in views.Where(v => config.GetViewParameters(v) != null))
            {
                var hidden = new FilteredElementCollector(doc, view.Id).ToElements().Where(e => !isVisible(view, e)).Select(e => e.Id).ToList();
                if (hidden.Any())
                    view.HideElements(hidden);
            }
        }
    }
}
