using System.IO;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig
{
    /// <summary>
    /// The settings of the structural openings (openings for linked windows and doors in the
    /// walls), kept in one XML file in the user's cut opening configurations folder.
    /// </summary>
    public class StructuralOpeningsSettings
    {
        public const string FileName = "StructuralOpeningsSettings.xml";

        public StructuralOpeningsInsertionSettings InsertionSettings { get; set; } = new StructuralOpeningsInsertionSettings();

        public StructuralOpeningsExpansionSettings ExpansionSettings { get; set; } = new StructuralOpeningsExpansionSettings();

        public StructuralOpeningsJoinerySettings JoinerySettings { get; set; } = new StructuralOpeningsJoinerySettings();

        public static IRepository<StructuralOpeningsSettings> ConstructRepository()
        {
            return new XmlFileRepository<StructuralOpeningsSettings>(
                Path.Combine(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), FileName),
                () => new StructuralOpeningsSettings());
        }
    }
}
