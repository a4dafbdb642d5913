using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Deletes makeshift views whose host (the element whose unique id they keep) is gone.
    /// </summary>
    public class DetailViewMakeshiftAssemblyPurger
    {
        private readonly Document _doc;

        public DetailViewMakeshiftAssemblyPurger(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// hostMustBeAssembly: views of a host that is no longer an assembly go too.
        /// removePurgedFromGroups: the purged hosts leave the grouping as well.
        /// </summary>
        public void PurgeViewsWithNoHost(Dictionary<string, List<ViewSection>> groupedMakeshiftViews, bool hostMustBeAssembly = false, bool removePurgedFromGroups = false)
        {
            foreach (var uid in groupedMakeshiftViews.Keys.ToList())
            {
                var host = _doc.GetElement(uid);
                if (host != null && (!hostMustBeAssembly || host is AssemblyInstance))
                    continue;
                DocumentUtils.Delete(groupedMakeshiftViews[uid], _doc);
                if (removePurgedFromGroups)
                    groupedMakeshiftViews.Remove(uid);
            }
        }
    }
}
