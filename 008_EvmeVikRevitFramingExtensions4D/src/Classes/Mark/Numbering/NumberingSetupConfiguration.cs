using System.IO;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering
{
    /// <summary>
    /// How framing members, connections and parts are sorted and numbered: the checked options
    /// and the sort strings (parameters) each is sorted by. An unused sort-string slot holds the
    /// "none" choice (Id -1).
    /// </summary>
    public class NumberingSetupConfiguration
    {
        private const int SortStringSlots = 3;

        public string Name { get; set; } = "Default";

        public SortAndNumberingOptions SortAndNumbering { get; set; } = new SortAndNumberingOptions();

        public SelectItemsModel<DisplayModel> SortParts { get; set; } = new SelectItemsModel<DisplayModel>();

        public SelectItemsModel<DisplayModel> SortStrFamings { get; set; } = new SelectItemsModel<DisplayModel>();

        public SelectItemsModel<DisplayModel> SortStrConnections { get; set; } = new SelectItemsModel<DisplayModel>();

        public static NumberingSetupConfiguration ConstructDefault()
        {
            var config = new NumberingSetupConfiguration();
            config.SortAndNumbering.Items.Add(new SelectItemModel<SortAndNumberingType>(SortAndNumberingType.WritePossitionForCncMark, false));
            config.SortParts.Items.Add(new SelectItemModel<DisplayModel>(DisplayModel.GetNone(), false));
            config.SortStrFamings.Items.AddRange(Enumerable.Range(0, SortStringSlots).Select(x => new SelectItemModel<DisplayModel>(DisplayModel.GetNone(), false)));
            config.SortStrConnections.Items.AddRange(Enumerable.Range(0, SortStringSlots).Select(x => new SelectItemModel<DisplayModel>(DisplayModel.GetNone(), false)));
            return config;
        }

        /// <summary>
        /// Writes the configuration as "Name.xml" into the folder, or, with none given, into the
        /// numbering setup folder.
        /// </summary>
        public void Persist(string folder)
        {
            if (string.IsNullOrEmpty(folder))
                folder = NumberingSetupRepository.GetPathToConfigs();

            Serializer.SerializeXml(this, Path.Combine(folder, Name + ".xml"));
        }
    }
}
