namespace Ac.Revit.FramingIntegration
{
    /// <summary>
    /// The framing tool chosen as active, as saved in the user's settings.
    /// </summary>
    public class ActiveIntegration
    {
        public ActiveIntegration()
        {
        }

        public ActiveIntegration(string guid, string displayName)
        {
            Guid = guid;
            DisplayName = displayName;
        }

        public string Guid { get; set; }

        public string DisplayName { get; set; }
    }
}
