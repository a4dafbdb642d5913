using System.Collections.Generic;
using System.IO;
using EvmeVik.Repository.Common;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations
{
    /// <summary>
    /// The shop drawing configurations of a component library folder, read once for the document;
    /// Configurations is null when the folder does not exist.
    /// </summary>
    public class AssemblyViewConfigRepositoryFromLibrary
    {
        public AssemblyViewConfigRepositoryFromLibrary(Autodesk.Revit.DB.Document doc, string path)
        {
            if (!Directory.Exists(path))
                return;
            var configurations = new SerializedTypeProvider(path).GetObjectsAndFileInfoFromPath<DefaultWorkShopmanager>(false);
            configurations.ForEach(x => x.Item.Doc = doc);
            Configurations = configurations;
        }

        public IEnumerable<DeserializedObjectFromFile<DefaultWorkShopmanager>> Configurations { get; }
    }
}
