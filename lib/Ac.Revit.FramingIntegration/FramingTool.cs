namespace Ac.Revit.FramingIntegration
{
    /// <summary>
    /// A framing tool of this installation: its definition and its menu.
    /// </summary>
    public class FramingTool : IFramingTool
    {
        public IFramingToolDefinition Definition { get; set; }

        public FramingIntegrationMenu Menu { get; set; }

        /// <summary>
        /// The tool is installed with this add-in, so it can always be made active.
        /// </summary>
        public bool Activate()
        {
            return true;
        }
    }
}
