/*
 * Declares one entry point that takes a Revit UIApplication and returns a Result.
 */
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Starts
{
    public interface ICommandStart
    {
        Result Start(UIApplication uiApp);
    }
}
