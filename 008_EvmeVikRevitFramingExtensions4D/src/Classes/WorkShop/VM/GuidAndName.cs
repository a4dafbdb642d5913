namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// A configuration (tagging, dimensioning ...) as it is chosen in a workshop view item: its
    /// GUID, saved with the item, and its display name. "-1" stands for no configuration.
    /// </summary>
    public class GuidAndName
    {
        public GuidAndName()
        {
        }

        public GuidAndName(string guid, string name)
        {
            GUID = guid;
            Name = name;
        }

        public string GUID { get; set; }

        public string Name { get; set; }
    }
}
