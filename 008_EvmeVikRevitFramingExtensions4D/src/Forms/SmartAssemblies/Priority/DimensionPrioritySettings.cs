using System;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// The order in which the kinds of item are dimensioned (every kind but Unknown, all enabled at
    /// first), and the note positioning.
    /// </summary>
    public class DimensionPrioritySettings
    {
        public List<DimensionPriorityItem> Priority { get; set; } = Enum.GetValues(typeof(DimensionableItemType))
            .Cast<DimensionableItemType>()
            .Where(x => x != DimensionableItemType.Unknown)
            .Select(x => new DimensionPriorityItem { Item = x })
            .ToList();

        public NotePositioningSettings NotePositioningSettings { get; set; } = new NotePositioningSettings();
    }
}
