// Stand-in for the Revit API: the arguments of UIApplication.Idling.
using System;

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs
    {
    }
}
