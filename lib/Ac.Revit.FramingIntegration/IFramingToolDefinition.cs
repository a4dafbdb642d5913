namespace Ac.Revit.FramingIntegration
{
    /// <summary>
    /// What a framing tool (the main tool or an integration of it) is: its id, name, help and the
    /// folders of its settings and library.
    /// </summary>
    public interface IFramingToolDefinition
    {
        string Guid { get; }

        string DisplayName { get; }

        string HelpUrl { get; }

        string LibraryLocation { get; }

        string ParentFolderName { get; }

        string ToolFolderName { get; }
    }
}
