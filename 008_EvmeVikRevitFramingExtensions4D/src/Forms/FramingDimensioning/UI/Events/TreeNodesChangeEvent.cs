using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events
{
    /// <summary>
    /// Published when the configuration tree's nodes are rebuilt.
    /// </summary>
    public class TreeNodesChangeEvent : PubSubEvent
    {
    }
}
