using System;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace EvmeVik.Tests
{
    /// <summary>
    /// Opens a model file the way the host example does (the stand-in's internal Document.Load).
    /// </summary>
    internal static class TestModels
    {
        internal static Document Load(string path)
        {
            var application = (Application)Activator.CreateInstance(typeof(Application), true);
            return (Document)typeof(Document).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path, application });
        }
    }
}
