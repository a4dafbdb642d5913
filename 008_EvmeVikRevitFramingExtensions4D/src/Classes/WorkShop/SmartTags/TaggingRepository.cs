using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// What smart tagging offers from the document of the running command.
    /// </summary>
    public static class TaggingRepository
    {
        /// <summary>
        /// The tag types of the category (by its id) in the command's document, by name; a tag
        /// type is known by its unique id.
        /// </summary>
        public static List<GuidAndName> GetTagTypes(int category)
        {
            var doc = GLOBAL_SETTINGS.DocumentStatic;
            if (doc == null)
            {
                return new List<GuidAndName>();
            }
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(x => x.Category != null && x.Category.Id.IntegerValue == category)
                .Select(x => new GuidAndName(x.UniqueId, x.FamilyName + ": " + x.Name))
                .OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// The smart tagging setups, one XML file each, beside the frame dimensioning setups.
        /// </summary>
        public static ConfigurationFileRepository<TaggingConfiguration> GetRepository()
        {
            return new ConfigurationFileRepository<TaggingConfiguration>(
                Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "Smart Tagging Configurations"));
        }

        /// <summary>
        /// The saved tagging setups by name for the view settings pickers, after a "none" entry
        /// with id "-1".
        /// </summary>
        public static List<GuidAndName> GetAllTaggingConfigs()
        {
            var configs = GetRepository().Get().Select(x => new GuidAndName(x.ID.ToString(), x.Name)).OrderBy(x => x.Name).ToList();
            configs.Insert(0, new GuidAndName("-1", Ac.Mui.Localization.GetString("globalListItemNone", "-- None --")));
            return configs;
        }
    }
}
