/*
 * Declares two Prism events without payload, so subscribers learn only that a change happened, not
 * what changed.
 */
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers {

    public class SmartDetailsConfgurationViewCurrentCategoryChangedEvent : PubSubEvent { }
    public class SmartDetailsConfigurationGroupChangedEvent : PubSubEvent { }
       
}
