// Stand-in for the Revit API: what Revit hands to a command.
namespace Autodesk.Revit.UI
{
    public class ExternalCommandData
    {
        internal ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; }
    }
}
