using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ac.Products
{
    /// <summary>
    /// One tool of the package, as the package file defines it.
    /// </summary>
    public class Component
    {
        public Component(ComponentDefinition definition, string displayName, List<Parameter> parameters)
        {
            Definition = definition;
            DisplayName = string.IsNullOrWhiteSpace(displayName) ? definition.Name : displayName;
            Parameters = parameters ?? new List<Parameter>();
        }

        public ComponentDefinition Definition { get; private set; }

        /// <summary>
        /// The name shown to the user; also the name of the component's library folder.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// The component's parameters, a List&lt;Parameter&gt;.
        /// </summary>
        public IList<Parameter> Parameters { get; private set; }

        internal static Component FromXml(XElement element)
        {
            var parameters = element.Elements("Parameter")
                .Select(x => new Parameter((string)x.Attribute("Key"), (string)x.Attribute("Value")))
                .ToList();
            return new Component(new ComponentDefinition((string)element.Attribute("Id"), (string)element.Attribute("Name")),
                (string)element.Attribute("DisplayName"), parameters);
        }
    }
}
