using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Migrate2013.Schedules
{
    /// <summary>
    /// The fields a schedule of the grid's elements can list; while checking is on, grid cells of
    /// parameters that are none of them are marked.
    /// </summary>
    public class SchedulableFieldColorController
    {
        public static bool _isChecked;

        public List<SchedulableField> SchedulableFields { get; set; }
    }
}
