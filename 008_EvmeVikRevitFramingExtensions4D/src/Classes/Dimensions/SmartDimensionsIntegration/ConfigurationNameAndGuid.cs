namespace EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration
{
    /// <summary>
    /// A smart dimension configuration as a smart assemblies setup keeps its choice: the
    /// configuration's GUID and name.
    /// </summary>
    public class ConfigurationNameAndGuid
    {
        public ConfigurationNameAndGuid()
        {
        }

        public ConfigurationNameAndGuid(string guid, string name)
        {
            Guid = guid;
            Name = name;
        }

        public string Guid { get; set; }

        public string Name { get; set; }
    }
}
