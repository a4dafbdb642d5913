// Stand-in for the Revit API: the Revit application session (library paths are all the code asks of it).
using System.Collections.Generic;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        private static readonly IDictionary<string, string> LibraryPaths = new Dictionary<string, string>();

        internal Application() { }

        /// <summary>The user running the session.</summary>
        public string Username => System.Environment.UserName;

        /// <summary>Curves shorter than this (feet) are too short to draw.</summary>
        public double ShortCurveTolerance => 0.0025;

        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(LibraryPaths);

        /// <summary>The shared parameter file in use.</summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file in use; null when none is set or it does not exist.</summary>
        public Autodesk.Revit.DB.DefinitionFile OpenSharedParameterFile() =>
            System.IO.File.Exists(SharedParametersFilename) ? Autodesk.Revit.DB.DefinitionFile.Read(SharedParametersFilename) : null;

        public void SetLibraryPaths(IDictionary<string, string> paths)
        {
            LibraryPaths.Clear();
            foreach (var pair in paths) LibraryPaths[pair.Key] = pair.Value;
        }
    }
}
