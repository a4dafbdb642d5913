namespace Ac.Revit.FramingIntegration
{
    /// <summary>
    /// A framing tool that can be made the active one.
    /// </summary>
    public interface IFramingTool
    {
        IFramingToolDefinition Definition { get; }

        /// <summary>
        /// Makes the tool the active one; false when it cannot be.
        /// </summary>
        bool Activate();
    }
}
