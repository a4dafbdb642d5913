/*
 * Loads numbering setup configurations from a folder on disk, repairs each one after it is read,
 * and tries to make sure at least one configuration exists. GetRepository builds the repository,
 * calls Init, then calls CheckIfAnyAvailable. When nothing was read, CheckIfAnyAvailable copies
 * the library configurations into the folder and reloads, and if the folder is still empty it
 * persists a default. After each read, OnAllConfigurationsWasReadFromRepository fixes sort order,
 * fills in missing sort parts and sort string entries from a default, drops the CNC mark option in
 * the steel tool, and migrates obsolete sort options. GetPathToConfigs supplies the folder and
 * creates it when it is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Common;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering
{
    /// <summary>
    /// Repository of NumberingSetupConfiguration items; the private constructor means instances
    /// come only from GetRepository.
    /// </summary>
    public class NumberingSetupRepository : GenericRepository<NumberingSetupConfiguration>
    {
        private readonly Document _doc;

        /// <summary>
        /// Private so that callers go through GetRepository, which runs Init and the availability
        /// check in the required order.
        /// </summary>
        private NumberingSetupRepository(Document doc) : base(false)
        {
            _doc = doc;
        }

        /// <summary>
        /// Acts only when Configurations is empty: it tries the library copy first, then falls back
        /// to a single default configuration.
        /// </summary>
        private void CheckIfAnyAvailable()
        {
            if (!Configurations.Any())
            {
                OnNoConfigurationFoundCopyFromLibrary();

                if (!Configurations.Any())
                {
                    // ReLoad follows the persist so that Configurations includes the newly written
                    // default.
                    NumberingSetupConfiguration.ConstructDefault().Persist("");
                    ReLoad();
                }
            }
        }

        /// <summary>
        /// Any exception from reading the library or persisting is swallowed, so the caller checks
        /// Configurations again and may still fall back to the default.
        /// </summary>
        private void OnNoConfigurationFoundCopyFromLibrary()
        {
            try
            {
                foreach (var deserialized in new NumberingSetupRepositoryFromLibrary().Configurations)
                {
                    deserialized.Item.Persist("");
                }
                // ReLoad runs once, after every library item has been persisted, so the copies
                // appear in Configurations.
                ReLoad();
            }
            catch { }
        }

        public static NumberingSetupRepository GetRepository(Document doc)
        {
            var repository = new NumberingSetupRepository(doc);
            // Init must run before CheckIfAnyAvailable, because that check inspects
            // Configurations.
            repository.Init();
            repository.CheckIfAnyAvailable();

            return repository;
        }

        protected override IEnumerable<DeserializedObjectFromFile<NumberingSetupConfiguration>> OnAllConfigurationsWasReadFromRepository(
            IEnumerable<DeserializedObjectFromFile<NumberingSetupConfiguration>> configs)
        {
            // Sort order is fixed first in every configuration; null entries and null items are
            // skipped.
            configs?.ForEachExt(x => x?.Item?.SortAndNumbering.FixItemsSort());

            // Configurations whose sort parts list is empty receive the default's sort parts
            // through CloneXML.
            var lackingSortConfigParts = configs?.Where(x => !x.Item.SortParts.Items.Any());
            var defaultConfig = NumberingSetupConfiguration.ConstructDefault();
            if (lackingSortConfigParts.Any())
            {
                lackingSortConfigParts.ForEachExt(x => x.Item.SortParts = defaultConfig.SortParts.CloneXML());
            }

            foreach (var config in configs)
            {
                // A separate default is built for each configuration to supply the appended items,
                // while defaultConfig only provides the target counts.
                var configDefault = NumberingSetupConfiguration.ConstructDefault();
                // Pads the list up to the default's length by appending the default's trailing
                // items. For example, 3 stored items against a default of 5 appends the default
                // items at indices 3 and 4. A null list gives a null count, the lifted comparison
                // is false, and nothing is added.
                if (config.Item?.SortStrConnections?.Items.Count < defaultConfig.SortStrConnections.Items.Count)
                {
                    for (int i = config.Item.SortStrConnections.Items.Count; i < defaultConfig.SortStrConnections.Items.Count; i++)
                    {
                        config.Item.SortStrConnections.Items.Add(configDefault.SortStrConnections.Items[i]);
                    }
                }

                // Uses the same padding rule as the connection list, applied to the framing sort
                // string list.
                if (config.Item?.SortStrFamings?.Items.Count < defaultConfig.SortStrFamings.Items.Count)
                {
                    for (int i = config.Item.SortStrFamings.Items.Count;
                        i < defaultConfig.SortStrFamings.Items.Count;
                        i++)
                    {
                        config.Item.SortStrFamings.Items.Add(configDefault.SortStrFamings.Items[i]);
                    }
                }

                // In the steel tool, the option that writes the position for the CNC mark is
                // removed from the sort-and-numbering list.
                if (GLOBAL_STATE.IsSteelTool())
                    config?.Item?.SortAndNumbering?.Items?.RemoveAll(x => x.Item == SortAndNumberingType.WritePossitionForCncMark);

                RemoveObsoletedOptionsAndMigrate(config);
            }

            return configs;
        }

        /// <summary>
        /// Each obsolete SortAndNumbering option is removed. If it was selected, the first
        /// unselected placeholder with Id "-1" in the matching list becomes a selected entry for
        /// the equivalent sort mark. When no placeholder is free, the selection is simply dropped.
        /// Any exception is swallowed, which can leave a configuration partly migrated.
        /// </summary>
        private static void RemoveObsoletedOptionsAndMigrate(DeserializedObjectFromFile<NumberingSetupConfiguration> deserialized)
        {
            try
            {
                if (deserialized?.Item?.SortAndNumbering?.Items?.Any(x => x.Item == SortAndNumberingType.SortStrFramingById) == true)
                {
                    if (deserialized?.Item?.SortAndNumbering?.Items?.Find(x => x.Item == SortAndNumberingType.SortStrFramingById)?.IsSelected == true)
                    {
                        // Only an unselected placeholder is reused, so entries the user already
                        // chose are never overwritten.
                        var itemToReplace = deserialized.Item.SortStrFamings.Items.FirstOrDefault(x => !x.IsSelected && x.Item?.Id == "-1");
                        if (itemToReplace != null)
                        {
                            itemToReplace.IsSelected = true;
                            itemToReplace.Item = new DisplayModel("abe77aad-2476-403a-b8d7-c8371bbed898", "FM SortMark - by Frame Host &amp; Member Mark and Element ID");
                        }
                    }

                    // The removal runs whether or not the option was selected.
                    deserialized?.Item?.SortAndNumbering?.Items?.RemoveAll(x => x.Item == SortAndNumberingType.SortStrFramingById);
                }

                if (deserialized?.Item?.SortAndNumbering?.Items?.Any(x => x.Item == SortAndNumberingType.SortStrFramingByWallMark) == true)
                {
                    if (deserialized?.Item?.SortAndNumbering?.Items?.Find(x =>
                            x.Item == SortAndNumberingType.SortStrFramingByWallMark)?.IsSelected == true)
                    {
                        var itemToReplace = deserialized.Item.SortStrFamings.Items.FirstOrDefault(x => !x.IsSelected && x.Item?.Id == "-1");
                        if (itemToReplace != null)
                        {
                            itemToReplace.IsSelected = true;
                            itemToReplace.Item = new DisplayModel("b624594d-3419-4c64-85bd-59103b6002b0", "FM SortMark - by Frame Host and Member Mark");
                        }
                    }

                    deserialized?.Item?.SortAndNumbering?.Items?.RemoveAll(x => x.Item == SortAndNumberingType.SortStrFramingByWallMark);
                }

                if (deserialized?.Item?.SortAndNumbering?.Items?.Any(x =>
                        x.Item == SortAndNumberingType.SortStrFramingByAssemblyName) == true)
                {
                    if (deserialized?.Item?.SortAndNumbering?.Items
                            ?.Find(x => x.Item == SortAndNumberingType.SortStrFramingByAssemblyName)?.IsSelected == true)
                    {
                        var itemToReplace = deserialized.Item.SortStrFamings.Items.FirstOrDefault(x => !x.IsSelected && x.Item?.Id == "-1");
                        if (itemToReplace != null)
                        {
                            itemToReplace.IsSelected = true;
                            itemToReplace.Item = new DisplayModel("147cfc29-9b46-4c4e-83a7-605d4aeeb789", "FM SortMark - by Assembly Name and Member Mark");
                        }
                    }

                    deserialized?.Item?.SortAndNumbering?.Items?.RemoveAll(x => x.Item == SortAndNumberingType.SortStrFramingByAssemblyName);
                }

                // Connection mark sorting migrates into SortStrConnections rather than
                // SortStrFamings.
                if (deserialized?.Item?.SortAndNumbering?.Items?.Any(x =>
                        x.Item == SortAndNumberingType.SortStrConnectionsByMark) == true)
                {
                    if (deserialized?.Item?.SortAndNumbering?.Items?.Find(x =>
                        x.Item == SortAndNumberingType.SortStrConnectionsByMark)
                            ?.IsSelected == true)
                    {
                        var itemToReplace = deserialized.Item.SortStrConnections.Items.FirstOrDefault(x => !x.IsSelected && x.Item?.Id == "-1");
                        if (itemToReplace != null)
                        {
                            itemToReplace.IsSelected = true;
                            itemToReplace.Item = new DisplayModel("674dd494-36e0-4537-aeae-f8e1e527ae26", "FM SortMark - by Host and Connection Mark &amp; Type");
                        }
                    }

                    deserialized?.Item?.SortAndNumbering?.Items?.RemoveAll(x => x.Item == SortAndNumberingType.SortStrConnectionsByMark);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the default addMetricImperial of true, so this repository's folder includes the
        /// CONF_PREFIX subfolder.
        /// </summary>
        public override string GetPath() => GetPathToConfigs();

        /// <summary>
        /// Builds the main tool folder plus "Numbering Setup Configurations", and adds
        /// GLOBAL_PARAMETERS.CONF_PREFIX as a further level when addMetricImperial is true.
        /// </summary>
        public static string GetPathToConfigs(bool addMetricImperial = true)
        {
            string localFolder = Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "Numbering Setup Configurations");
            if (addMetricImperial)
            {
                localFolder = Path.Combine(localFolder, GLOBAL_PARAMETERS.CONF_PREFIX);
            }
            // Errors from creating the folder are ignored, so the returned path may not exist on
            // disk.
            try
            {
                if (!Directory.Exists(localFolder))
                {
                    Directory.CreateDirectory(localFolder);
                }
            }
            catch
            {
                // ignored
            }
            return localFolder;
        }
    }
}
