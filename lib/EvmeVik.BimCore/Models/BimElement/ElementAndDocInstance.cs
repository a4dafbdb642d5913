using Autodesk.Revit.DB;

namespace EvmeVik.BimCore.Models.BimElement
{
    /// <summary>
    /// An element with the link instance its document is placed by (none for the open
    /// document).
    /// </summary>
    public class ElementAndDocInstance
    {
        public Element E { get; set; }
        public RevitLinkInstance DocInst { get; set; }
        public Document Doc => E?.Document;

        /// <summary>
        /// The element's unique id, prefixed by the link instance's when it comes from a link, so
        /// the same element seen through two links gives two ids.
        /// </summary>
        public string UGUID => DocInst == null ? E?.UniqueId : DocInst.UniqueId + ":" + E?.UniqueId;
    }
}
