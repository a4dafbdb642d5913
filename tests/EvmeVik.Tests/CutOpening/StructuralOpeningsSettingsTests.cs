/*
 * Checks that structural openings settings edited through the settings view model survive a save
 * and a fresh read. Each test instance gets its own temp folder, Open builds a view model over an
 * XML file repository in that folder, and Dispose removes the folder. The test edits one view
 * model, saves through its SaveCommand, then builds a second one on the same file and asserts the
 * values it reads.
 */
using System;
using System.IO;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpening.ViewModels;
using EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The structural openings settings window's view model, below the (WPF) window, over the
    /// settings file in a folder of its own.
    /// </summary>
    public class StructuralOpeningsSettingsTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance, so each test reads and writes its own settings file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());

        public void Dispose()
        {
            // Guarded because the constructor never creates the folder, and Directory.Delete
            // throws on a folder that is missing.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        private StructuralOpeningsSettingsMainViewModel Open()
        {
            // The lambda gives the repository a default StructuralOpeningsSettings object; the
            // first Open in the test expects AutoJoinStructuralOpenings to be false on it.
            return new StructuralOpeningsSettingsMainViewModel(null,
                new XmlFileRepository<StructuralOpeningsSettings>(Path.Combine(_folder, StructuralOpeningsSettings.FileName), () => new StructuralOpeningsSettings()));
        }

        [Fact]
        public void SettingsEditedInTheWindowAreSavedAndReadBack()
        {
            StructuralOpeningsSettingsMainViewModel first = Open();
            Assert.False(first.Settings.JoinerySettings.AutoJoinStructuralOpenings);
            first.Settings.InsertionSettings.OnlyStructuralWalls = true;
            first.Settings.ExpansionSettings.ExtendOpeningToStructuralWallsBase = true;
            first.Settings.JoinerySettings.AutoJoinStructuralOpenings = true;
            first.Settings.JoinerySettings.AutoJoinDistance = 0.5;

            first.SaveCommand.Execute(null);
            // A second view model over the same path, so the assertions check what was written to
            // the file and not the first instance's objects.
            StructuralOpeningsSettings reopened = Open().Settings;

            Assert.True(reopened.InsertionSettings.OnlyStructuralWalls);
            Assert.True(reopened.ExpansionSettings.ExtendOpeningToStructuralWallsBase);
            Assert.True(reopened.JoinerySettings.AutoJoinStructuralOpenings);
            // This flag is never edited, so it checks that an untouched value reads back as false.
            Assert.False(reopened.JoinerySettings.AllowJoinBetweenDoorAndWindowOpenings);
            Assert.Equal(0.5, reopened.JoinerySettings.AutoJoinDistance);
        }
    }
}
