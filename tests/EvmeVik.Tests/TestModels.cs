using System;
using System.Collections;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace EvmeVik.Tests
{
    /// <summary>
    /// Opens a model file the way the host example does (the stand-in's internal Document.Load), and
    /// reopens one as a new session would.
    /// </summary>
    internal static class TestModels
    {
        internal static Document Load(string path)
        {
            var application = (Application)Activator.CreateInstance(typeof(Application), true);
            return (Document)typeof(Document).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path, application });
        }

        /// <summary>
        /// Saves the model to its file and opens it again with no schema built in the process.
        /// </summary>
        internal static Document Reopen(Document document)
        {
            typeof(Document).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new object[] { document.PathName });
            ((IDictionary)typeof(Schema).GetField("Built", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            return Load(document.PathName);
        }
    }
}
