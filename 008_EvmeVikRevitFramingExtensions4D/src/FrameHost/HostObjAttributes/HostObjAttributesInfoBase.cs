namespace EvmeVik.Revit.FramingExtensions4D.FrameHost.HostObjAttributes
{
    /// <summary>
    /// A framed host type (wall, floor, roof type) as a framing configuration refers to it: its
    /// name and unique id, which find it again in a document.
    /// </summary>
    public class HostObjAttributesInfoBase
    {
        public HostObjAttributesInfoBase()
        {
        }

        public HostObjAttributesInfoBase(Autodesk.Revit.DB.HostObjAttributes hostType)
        {
            Name = hostType.Name;
            UniqueId = hostType.UniqueId;
        }

        public string Name { get; set; }

        public string UniqueId { get; set; }
    }
}
