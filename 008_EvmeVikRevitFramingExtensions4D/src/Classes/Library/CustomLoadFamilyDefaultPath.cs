using Autodesk.Revit.ApplicationServices;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Library
{
    /// <summary>
    /// The running tool's entry among Revit's library paths (where Load Family opens).
    /// </summary>
    public class CustomLoadFamilyDefaultPath
    {
        private readonly Application _application;

        public CustomLoadFamilyDefaultPath(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Removes the tool's entries (under its name, and with the "T4B " or "T4R " prefix); the
        /// paths are written back only when one was there.
        /// </summary>
        public void Remove()
        {
            var name = ConfigAppDomain.GetComponentDisplayName();
            var paths = _application.GetLibraryPaths();
            var removed = false;
            foreach (var key in new[] { name, "T4B " + name, "T4R " + name })
                removed |= paths.Remove(key);
            if (removed)
                _application.SetLibraryPaths(paths);
        }
    }
}
