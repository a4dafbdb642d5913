using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ac.Products
{
    /// <summary>
    /// The installed components of an installed package.
    /// </summary>
    public class InstalledComponentCollection : ReadOnlyCollection<InstalledComponent>
    {
        public InstalledComponentCollection(IEnumerable<InstalledComponent> components) : base(components.ToList())
        {
        }

        /// <summary>
        /// The installed component with this id (case-insensitive), or null.
        /// </summary>
        public InstalledComponent GetInstalledComponent(string id)
        {
            return this.FirstOrDefault(x => string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase));
        }
    }
}
