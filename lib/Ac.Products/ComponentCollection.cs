using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ac.Products
{
    /// <summary>
    /// The components of a package.
    /// </summary>
    public class ComponentCollection : ReadOnlyCollection<Component>
    {
        public ComponentCollection(IEnumerable<Component> components) : base(components.ToList())
        {
        }

        /// <summary>
        /// The component with this id (case-insensitive), or null.
        /// </summary>
        public Component GetComponent(string id)
        {
            return this.FirstOrDefault(x => string.Equals(x.Definition.Id, id, StringComparison.OrdinalIgnoreCase));
        }
    }
}
