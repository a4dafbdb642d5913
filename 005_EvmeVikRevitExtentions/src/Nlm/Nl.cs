using System;
using System.Collections.Generic;
using Ac.Products;

namespace EvmeVik.Revit.Extentions.Nlm
{
    /// <summary>
    /// Network licence activity: each tool run restarts the idle timer of its package, so a seat
    /// taken from the licence server is kept while the package is in use.
    /// </summary>
    public static class Nl
    {
        private static readonly Dictionary<string, DateTime> _lastActivity = new Dictionary<string, DateTime>();

        public static void ResetTimer(Package package)
        {
            if (package == null || package.Definition == null)
                return;
            lock (_lastActivity)
            {
                _lastActivity[package.Definition.Id] = DateTime.Now;
            }
        }
    }
}
