/*
 * Keeps measure configurations as XML files in a local folder, seeds an empty folder by copying
 * the configurations found in the component library, and updates each configuration in place as it
 * is loaded. GetRepository is the entry point: it creates the folder if needed, copies from the
 * library only when no .xml file exists yet, and returns the local repository. AfterDeserialize
 * runs a fixed chain of updates on every loaded MeasureConfiguration, using the Revit document
 * given to the constructor. GetDefaultConfiguration builds on GetRepository and picks a
 * configuration by a fixed name, falling back to the first one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVik.CollectionExtensions;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

 
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.ElementUtils;
using EvmeVik.ElementUtils.ReflectionUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;

 
 

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions
{
       
    public class SmartDimensionConfigurationRepository : ConfigurationFileRepository<MeasureConfiguration>
    {
        private static string _defaultConfigurationName = "Default Configuration";

        /// <summary>
        /// Document against which loaded configurations are refreshed in AfterDeserialize.
        /// </summary>
        private readonly Document _doc;
        private MeasureConfigurationRefreshDimensionTypesHelper _refreshConfigurationHelper;

        /// <summary>
        /// The base repository reads its storage folder from a provider that wraps the fixed path.
        /// </summary>
        public SmartDimensionConfigurationRepository(
            string path, Document doc) : base(new QuickProvider<string>(path))
        {
            _doc = doc;
            _refreshConfigurationHelper = new MeasureConfigurationRefreshDimensionTypesHelper(_doc);
        }

        public static SmartDimensionConfigurationRepository GetRepository(Document doc)
        {
            var path = GetPath();
            return GetRepository(doc, path);
        }

        public static SmartDimensionConfigurationRepository GetRepository(Document doc, string path)
        {
            var localMeasureConfigurationRepository = new SmartDimensionConfigurationRepository(path, doc);

            // The folder is created before it is listed, since Directory.GetFiles throws on a
            // missing directory.
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }

            // Seeding happens only when the folder holds no .xml file at its top level; a folder
            // with even one file is left as it is.
            if (Directory.GetFiles(path, "*.xml").Any() == false)
            {
                var componentLibaryPath = ConfigAppDomain.GetComponentLibaryPath();
                var componentLibraryUnitType = ConfigAppDomain.GetComponentLibraryUnitType();


                var componentLibrarySmartDimensionConfigurationRepository = new SmartDimensionConfigurationRepository(
                    Path.Combine(componentLibaryPath, componentLibraryUnitType,
                        "Smart Dimensions"), doc);
                // Any failure while reading the library or saving a copy is swallowed, so the
                // local folder may keep only the configurations saved before the failure, or none.
                try
                {
                    foreach (var measureConfiguration in componentLibrarySmartDimensionConfigurationRepository.Get())
                    {
                        localMeasureConfigurationRepository.Save(measureConfiguration);
                    }
                }
                catch
                {
                    // ignored
                }
            }

            return localMeasureConfigurationRepository;
        }

        public static bool HasConfigurations(string path)
        {
            // True only when the folder exists and holds at least one .xml file directly in it;
            // files in subfolders are not counted.
            if (Directory.Exists(path) == false) return false;
            if (Directory.GetFiles(path, "*.xml").Any() == false) return false;

            return true;
        }

        public static string GetPath()
        {
            // The local store is the main folder with GLOBAL_PARAMETERS.CONF_PREFIX appended as a
            // further subfolder.
            return GetPathToFrameDimensioningNewConfigurationsMainFolder(true);
        }

        public static MeasureConfiguration GetDefaultConfiguration(Document doc)
        {
            MeasureConfiguration defaultConfiguration = null;

            var repo = SmartDimensionConfigurationRepository.GetRepository(doc);

            // A missing or unreadable named configuration is ignored and the first stored one is
            // used instead; the result is null only when the repository yields none.
            try
            {
                defaultConfiguration = repo.Get(_defaultConfigurationName).Value;
            }
            catch
            {
                // ignored
            }

            if (defaultConfiguration == null)
            {
                defaultConfiguration = repo.Get().FirstOrDefault();
            }

            return defaultConfiguration;
        }
        
        public static string GetPathToFrameDimensioningNewConfigurationsMainFolder(
            bool appendMetricIperial = false)
        {
            var path = ConfigurationRepositoryPathUtils.GetPathToCommonToolFolder();
            if (appendMetricIperial)
            {
                return Path.Combine(path, "Shop Drawing Configurations",  "Smart Dimensions",
                    GLOBAL_PARAMETERS.CONF_PREFIX);
            }
            else
            {
                return Path.Combine(path, "Shop Drawing Configurations", "Smart Dimensions");
            }
        }


        /// <summary>
        /// Runs for each deserialized object, but only MeasureConfiguration instances are changed.
        /// Because the rebar step runs first, the rules it adds are already in the list when the
        /// joining and postfix passes walk it.
        /// </summary>
        protected override void AfterDeserialize<T>(T config)
        {
            if (config != null)
            {
                if (config is MeasureConfiguration measureConfiguration)
                {
                    _refreshConfigurationHelper?.Refresh(measureConfiguration, _doc);

                    DimensionBuiltinFiltersMigrator.Migrate(measureConfiguration);
                    AddRebarRuleIfMissing(measureConfiguration);
                    DisableLevelsAndGridsJoining(measureConfiguration);
                    RemoveDimPostfix(measureConfiguration);
                }
            }
        }

        private void RemoveDimPostfix(MeasureConfiguration conf)
        {
            try
            {
                // Each rule loses at most one of the three suffixes, checked in order. Replace
                // removes every occurrence in the name, so "Stud (Dim 1)" becomes "Stud " with the
                // space kept. An exception, such as one from a null name, stops the loop silently
                // and leaves later rules unchanged.
                foreach (var rule in conf.Rules)
                {
                    if (rule.Name.EndsWith("(Dim 1)"))
                    {
                        rule.Name = rule.Name.Replace("(Dim 1)", string.Empty);
                    }
                    else if (rule.Name.EndsWith("(Dim 2)"))
                    {
                        rule.Name = rule.Name.Replace("(Dim 2)", string.Empty);
                    }
                    else if (rule.Name.EndsWith("(Dim 3)"))
                    {
                        rule.Name = rule.Name.Replace("(Dim 3)", string.Empty);
                    }


                }
            }
            catch
            {
            }
        }

        private void DisableLevelsAndGridsJoining(MeasureConfiguration conf)
        {
            try
            {
                // Only rules whose category is Levels or Grids get JoinMeasures switched off;
                // every other rule keeps its setting.
                conf.GetRules()
                    .Where(r => r.Category.IsCategoryOneOf(
                        BuiltInCategory.OST_Levels,
                        BuiltInCategory.OST_Grids))
                    .ForEachExt(r => r.CommonDetails.JoinMeasures = false);
            }
            catch
            {
            }
        }

        private static void AddRebarRuleIfMissing(MeasureConfiguration conf)
        {
            try
            {
                // With no rebar rule at all, two are appended: the first with all filters enabled
                // and the second as the factory returns it. The count below then sees two and
                // skips its block.
                if (conf.Rules.All(x => x.Category != (int)BuiltInCategory.OST_Rebar))
                {
                    var rebarRule =
                        DefaultMeasureConfigurationFactory.GetRebarRule(
                            DefaultMeasureConfigurationFactory.GetRebarAvailableViews());
                    rebarRule.Filters.All = true;
                    conf.Rules.Add(rebarRule);
                    
                    conf.Rules.Add(DefaultMeasureConfigurationFactory.GetRebarRule(
                        DefaultMeasureConfigurationFactory.GetRebarAvailableViews()));
                }

                // With exactly one rebar rule, a rule that is not a RebarMeasureRule is converted.
                // In either case another factory rebar rule is then appended at the end, leaving
                // two.
                if (conf.Rules.Count(x => x.Category == (int)BuiltInCategory.OST_Rebar) == 1)
                {
                    var rebarRule = conf.Rules.First(x => x.Category == (int)BuiltInCategory.OST_Rebar);
                    if ((rebarRule is RebarMeasureRule) == false)
                    {
                        try
                        {
                            var rebarRuleCopy = DefaultMeasureConfigurationFactory.GetRebarRule(
                                DefaultMeasureConfigurationFactory.GetRebarAvailableViews());
                            // The old rule's base-class values are copied onto the fresh derived
                            // rule before the XML clone, so the clone carries them.
                            rebarRule.CopyBaseClassValuesToDerivedClass(rebarRuleCopy);
                            
                            int index = conf.Rules.IndexOf(rebarRule);

                            rebarRuleCopy = rebarRuleCopy.CloneXML();

                            // Inserting the clone at the old index pushes the old rule one place
                            // down, and Remove then takes it out by reference, so the clone takes
                            // the old rule's position.
                            conf.Rules.Insert(index, rebarRuleCopy);
                            conf.Rules.Remove(rebarRule);

                            // Length > 3 guards access to the fourth entry, at index 3; only that
                            // entry is replaced, with fresh MeasureDetails that hold nothing but
                            // the new view type.
                            if (rebarRuleCopy.MeasureDetails.Length > 3 &&
                                rebarRuleCopy.MeasureDetails[3].ViewType == ElementViewType.RebarInAssembly)
                            {
                                //move rebar in assembly dimensions to the third dimension location
                                //because autodesk not support third rebar dimension in rebar in assembly views
                                rebarRuleCopy.MeasureDetails[3] = new MeasureDetails()
                                {
                                    ViewType = ElementViewType.RebarInAssembly3
                                };
                            }

                            rebarRuleCopy.Filters.All = true;
                        }
                        catch
                        {
                        }
                    }
                    
                    conf.Rules.Add(DefaultMeasureConfigurationFactory.GetRebarRule(
                        DefaultMeasureConfigurationFactory.GetRebarAvailableViews()));
                }
            }
            catch
            {
            }
        }
    }
}
