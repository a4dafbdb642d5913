// Stand-in for the Revit API: the fields a schedule lists.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ScheduleDefinition
    {
        internal readonly List<SchedulableField> Fields = new List<SchedulableField>();
    }
}
