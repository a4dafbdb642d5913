using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events
{
    /// <summary>
    /// Published with the configuration's rules when their order changes.
    /// </summary>
    public class MeasureRulesOrderChangeEvent : PubSubEvent<IEnumerable<MeasureRule>>
    {
    }
}
