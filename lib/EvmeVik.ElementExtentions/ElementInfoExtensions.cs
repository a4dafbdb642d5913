using Autodesk.Revit.DB;

namespace EvmeVik.ElementExtentions
{
    /// <summary>
    /// The element grid's reading of an element, called on the element.
    /// </summary>
    public static class ElementInfoExtensions
    {
        /// <summary>
        /// The element's row with the host it stands in; null when it has no host.
        /// </summary>
        public static ElementInfoCS GetHostData(this Element element)
        {
            return ElementInfoCS.GetHostData(element);
        }
    }
}
