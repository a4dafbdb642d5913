// Stand-in for the Revit API: a shared parameter file, Revit's tab-separated text (GROUP lines name
// groups by id, PARAM lines give guid, name, data type and group id of each parameter).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        private DefinitionFile() { }

        public IList<DefinitionGroup> Groups { get; } = new List<DefinitionGroup>();

        internal static DefinitionFile Read(string path)
        {
            var file = new DefinitionFile();
            var groups = new Dictionary<string, DefinitionGroup>();
            foreach (string[] cells in File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                if (cells[0] == "GROUP" && cells.Length > 2)
                {
                    groups[cells[1]] = new DefinitionGroup();
                    file.Groups.Add(groups[cells[1]]);
                }
                else if (cells[0] == "PARAM" && cells.Length > 5 && groups.TryGetValue(cells[5], out DefinitionGroup group))
                {
                    group.Definitions.Add(new ExternalDefinition(new Guid(cells[1]), cells[2], new ForgeTypeId("spec:" + cells[3])));
                }
            }
            return file;
        }
    }
}
