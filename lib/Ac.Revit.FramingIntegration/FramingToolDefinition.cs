namespace Ac.Revit.FramingIntegration
{
    /// <summary>
    /// A tool definition that can be built empty or copied from any IFramingToolDefinition.
    /// </summary>
    public class FramingToolDefinition : IFramingToolDefinition
    {
        public FramingToolDefinition()
        {
        }

        /// <summary>
        /// A copy of the definition.
        /// </summary>
        public FramingToolDefinition(IFramingToolDefinition definition)
        {
            // The definition must not be null; it is read without a check.
            Guid = definition.Guid;
            DisplayName = definition.DisplayName;
            HelpUrl = definition.HelpUrl;
            LibraryLocation = definition.LibraryLocation;
            ParentFolderName = definition.ParentFolderName;
            ToolFolderName = definition.ToolFolderName;
            // From any other implementation, VersionMajor stays 0.
            if (definition is FramingToolDefinition full)
                VersionMajor = full.VersionMajor;
        }

        public string Guid { get; set; }

        public string DisplayName { get; set; }

        public string HelpUrl { get; set; }

        public string LibraryLocation { get; set; }

        public string ParentFolderName { get; set; }

        public string ToolFolderName { get; set; }

        /// <summary>
        /// The Revit version the tool is built for, without the century (24 for 2024).
        /// </summary>
        public int VersionMajor { get; set; }
    }
}
