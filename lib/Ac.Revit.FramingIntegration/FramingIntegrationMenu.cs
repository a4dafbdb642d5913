using System.Drawing;

namespace Ac.Revit.FramingIntegration
{
    /// <summary>
    /// How a framing tool shows in the ribbon.
    /// </summary>
    public class FramingIntegrationMenu
    {
        public Image LargeImage { get; set; }
    }
}
