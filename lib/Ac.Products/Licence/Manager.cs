using System;
using Sp.Agent.Configuration;

namespace Ac.Products.Licence
{
    /// <summary>
    /// The licence check of the tools. It asks the licence agent whether the package holds a
    /// valid licence for the component; the agent's answer is final, nothing here overrides it.
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// True only when the licence agent reports a valid licence for componentId of the
        /// installed package. Missing package information counts as no licence.
        /// </summary>
        public static bool CheckLicence(Package package, InstalledPackageBase installedPackage, string componentId)
        {
            if (package == null || installedPackage == null || string.IsNullOrWhiteSpace(componentId))
                return false;
            if (package.Components.GetComponent(componentId) == null)
                return false;

            try
            {
                return AgentContext.For(package.Definition.Id, typeof(Manager).Assembly)
                    .ProductContextFor(package.Definition.Name, componentId)
                    .HasValidLicense();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
