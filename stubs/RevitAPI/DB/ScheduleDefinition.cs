// Stand-in for the Revit API: the fields a schedule lists.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ScheduleDefinition
    {
        internal readonly List<SchedulableField> Fields = new List<SchedulableField>();

        /// <summary>
        /// The category the schedule lists; invalid for a multi-category schedule.
        /// </summary>
        public ElementId CategoryId { get; set; } = ElementId.InvalidElementId;
    }
}
