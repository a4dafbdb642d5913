/*
 * Loads shop-drawing configurations from the XML files in one folder, each held as a
 * DefaultWorkShopmanager paired with its file, and binds them to a Revit document. Construction
 * creates the folder, reads the default-name record and loads every file through ReLoad. It then
 * calls GetConfigBaseInfo, which passes each configuration through
 * RefreshConfigValuesAfterReadFromFile to attach the document, event handlers and template lists.
 * During ReLoad, assembly view items that still hold the three older tag template ids are
 * converted into new tagging configurations. These are saved to the tagging repository, and the
 * rewritten shop configurations are persisted. When the folder is empty, configurations from the
 * component library are persisted and the folder is read again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EvmeVik.CollectionExtensions;
using EvmeVik.ElementUtils;
using EvmeVik.Repository.Common;
using EvmeVik.Repository.Configuration;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.FramingDimensionConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using EvmeVik.Revit.UnitUtilities.data.Interfaces;
using EvmeVik.Utilities;
using Ac.Mui;

using DimensioningConfig = EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.MeasureConfiguration;
using TagOrientation = Autodesk.Revit.DB.TagOrientation;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations
{
    /// <summary>
    /// Serves configurations by name or by the stored default name, and exposes static helpers that
    /// build a new repository from the global workshop path on every call.
    /// </summary>
    public class AssemblyViewConfigRepository : IConfigurationFilesRepositorySimple<DefaultWorkShopmanager>
    { 
        /// <summary>
        /// Folder holding the configuration XML files; ReLoad reads it and GetFullPath resolves
        /// names inside it.
        /// </summary>
        private string _path;
        /// <summary>
        /// Document used when old tag template ids are resolved to tag elements during conversion,
        /// and handed to the library repository when defaults are created.
        /// </summary>
        private Autodesk.Revit.DB.Document _doc;
        /// <summary>
        /// Every loaded configuration with its file; ReLoad replaces it, and the second constructor
        /// sets it to a single in-memory entry.
        /// </summary>
        private IEnumerable<DeserializedObjectFromFile<DefaultWorkShopmanager>> _configurations;

        /// <summary>
        /// Holds the name of the configuration treated as default, read from the same folder;
        /// GetDefaultConfig and GetDefaultConfiggg match against its ConfigurationName.
        /// </summary>
        private DefaultConfigurationNameProvider _defaultConfigInfo;

        public DefaultConfigurationNameProvider DefaultConfigInfo
        {
            get => _defaultConfigInfo;
            set => _defaultConfigInfo = value;
        }

        public IEnumerable<DeserializedObjectFromFile<DefaultWorkShopmanager>> Configurations => _configurations;




        /// <summary>
        /// Any exception in the body is swallowed, so a failure partway leaves the later steps
        /// unrun and the object only partly set up.
        /// </summary>
        public AssemblyViewConfigRepository(string path, Autodesk.Revit.DB.Document doc, bool checkForNotFound = true)
        {
            try
            {
                _path = path;
                _doc = doc;
                // The folder must exist before the default-name record and the XML files are read
                // from it; CreateDirectory does nothing when it already exists.
                System.IO.Directory.CreateDirectory(_path);
                _defaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(_path);
                // Loading also converts old tag settings, and it may copy in library defaults when
                // checkForNotFound is true and the folder is empty.
                ReLoad(checkForNotFound);
                // The returned list is discarded; the call is made for its side effect of
                // attaching doc to each loaded configuration.
                GetConfigBaseInfo(doc, false);
            }
            catch { }

        }

        /// <summary>
        /// Wraps a single configuration taken from an instance object instead of reading the
        /// folder; the dimension choices also come from that instance, not from the document.
        /// </summary>
        public AssemblyViewConfigRepository(string path, Autodesk.Revit.DB.Document doc, AssemblyViewInstanceConfig configurationInstance)
        {
            try
            {
                _path = path;
                System.IO.Directory.CreateDirectory(_path);
                _defaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(_path);

                var config = configurationInstance.Configuration;

                // The file path is the folder plus the configuration name plus ".xml", so a
                // configuration named Beams in folder F maps to F\Beams.xml.
                _configurations =
                    new List<DeserializedObjectFromFile<DefaultWorkShopmanager>>()
                    {
                        new DeserializedObjectFromFile<DefaultWorkShopmanager>(
                            config,
                            _path + "\\" + config.ConfigurationName + ".xml")
                    };

                // Turns each dimension configuration of the instance into a GUID and name pair,
                // the same shape SetAllDimensioningAndTaggingTemplates accepts.
                var dimensionConfigurations = configurationInstance.DimensionConfigurations.Select(d =>
                {
                    return new GuidAndName(d.GUID, d.ConfigurationName);
                }).ToList();
                // A "-1" GUID entry is added so the list offers a "none" choice; the code
                // elsewhere also uses "-1" to mean no template chosen.
                dimensionConfigurations.Add(
                    new GuidAndName("-1", Localization.GetString("globalListItemNone","-- None --")));
                // Sorting by the display name places the "none" entry according to its localized
                // text, not always first.
                dimensionConfigurations = dimensionConfigurations.OrderBy(x=>x.Name).ToList();

                // Passing the list makes the refresh use these choices rather than reading
                // dimensioning configurations from the document.
                RefreshConfigValuesAfterReadFromFile(doc, false, config, dimensionConfigurations);
            }
            catch { }
        }
        /// <summary>
        /// Combines the repository folder with a file name; the file does not have to exist.
        /// </summary>
        public string GetFullPath(string fileName)
        {
            return System.IO.Path.Combine(_path, fileName);
        }

        /// <summary>
        /// Replaces the loaded set with a fresh read of the folder, then converts old tag settings
        /// before any caller sees the configurations.
        /// </summary>
        public void ReLoad(bool checkForNotFound = true)
        {
            var serializeManager = new SerializedTypeProvider(_path);

            _configurations = serializeManager.GetObjectsAndFileInfoFromPath<DefaultWorkShopmanager>(false);

            // Conversion changes the loaded items in place and persists their configurations, so
            // the returned list only holds the new tagging configurations that still need saving.
            var convertedSTagsConfigs = SetSTagsForOldConfig(_configurations);
            if (convertedSTagsConfigs.Count > 0)
            {
                ConfigurationFileRepository<TaggingConfiguration> rep = TaggingRepository.GetRepository();
                // Each converted tagging configuration is saved once, because items sharing the
                // same old tag settings reuse one configuration.
                convertedSTagsConfigs.ForEachExt(x => { rep.Save(x); });
            }

            // OnNoConfigurationFoundCreateDefault calls ReLoad(false), so the second pass cannot
            // trigger default creation again.
            if (!_configurations.Any() && checkForNotFound)
            {
                OnNoConfigurationFoundCreateDefault();
            }
        }

        /// <summary>
        /// The dictionary is created outside the loop over files, so identical old tag settings
        /// across all files share one new tagging configuration. Returns every configuration
        /// created, one per distinct key.
        /// </summary>
        private List<TaggingConfiguration> SetSTagsForOldConfig(IEnumerable<DeserializedObjectFromFile<DefaultWorkShopmanager>> configurations)
        {
            ConfigurationFileRepository<TaggingConfiguration> sTagsConfigRepositiry = TaggingRepository.GetRepository();

            Dictionary<Tuple<int, int, int, bool>, TaggingConfiguration> interLaierDict
                = new Dictionary<Tuple<int, int, int, bool>, TaggingConfiguration>();

            // Existing tagging configuration names; each new name is added here so later names
            // from this run stay unique too.
            List<string> sTagsConfigNamesList = sTagsConfigRepositiry.Get().Select(c => c.Name).ToList();


            foreach (var config in configurations)
            {
                // An item qualifies when at least one of its three old template ids is set and it
                // has no tagging configuration yet ("-1"). Converted items get a GUID and cleared
                // ids, so a later reload skips them.
                List<AssemblyViewConfigItem> itemsToConvert = config.Item.AssemblyViewsConfig.AssemblyViewConfigItems.
                    Where(x => (x.TagTemplate.TagTemplateID != -1
                                || x.TagTemplateSecond.TagTemplateID != -1
                                || x.TagTemplateThird.TagTemplateID != -1)
                               && x.TaggingTemplate.TaggingGUID.GUID == "-1").
                    ToList();

                for (int i = 0; i < itemsToConvert.Count; i++)
                {
                    var asmViewItem = itemsToConvert[i];
                    TaggingConfiguration sTagsConfig = null;

                    // The key is the three old ids plus the other-categories flag; for example ids
                    // 5, -1, 12 with false give one key, and any other item with 5, -1, 12, false
                    // reuses its configuration.
                    Tuple<int, int, int, bool> key = new Tuple<int, int, int, bool>(
                            asmViewItem.TagTemplate.TagTemplateID,
                            asmViewItem.TagTemplateSecond.TagTemplateID,
                            asmViewItem.TagTemplateThird.TagTemplateID,
                            asmViewItem.TagOtherCategories);
                    if (interLaierDict.ContainsKey(key))
                    {
                        sTagsConfig = interLaierDict[key];
                    }
                    else
                    {
                        // The configuration starts from defaults with a placeholder converted
                        // name; the real name is set once it is known which parts were filled.
                        sTagsConfig = TaggingConfiguration.CreateDefault(TreeConfigurationSelectionViewModel.GetNonExestingName(Localization.GetString("globalCaptionConvertedConfig"), sTagsConfigNamesList));

                        // Each old slot fills one rule of the default configuration: the third and
                        // second templates pick their rule by the category value passed, while the
                        // first picks it by group id 1 because its category argument is -1.
                        var okStrFraming = CreateTagPropertiesByOldConfig(asmViewItem.TagTemplateThird, sTagsConfig
                            , (Autodesk.Revit.DB.BuiltInCategory)(-2001320), -1, config.Item.AssemblyViewsConfig.TagWithLeaders
                            );

                        var okParts =
                        CreateTagPropertiesByOldConfig(asmViewItem.TagTemplateSecond, sTagsConfig
                            , (Autodesk.Revit.DB.BuiltInCategory)(-2000269), -1, config.Item.AssemblyViewsConfig.TagWithLeaders
                            );

                        // With groupId 1 the category argument is not used for the rule lookup.
                        var okPointFaceBased =
                            CreateTagPropertiesByOldConfig(asmViewItem.TagTemplate, sTagsConfig
                            , (Autodesk.Revit.DB.BuiltInCategory)(-1), 1, config.Item.AssemblyViewsConfig.TagWithLeaders
                            );

                        // Records whether the other-categories rules were filled so the name can
                        // mention them.
                        var okTagOthers = false;
                        if (asmViewItem.TagOtherCategories)
                        {
                            MakeTagOthers(sTagsConfig);
                            if (config.Item.AssemblyViewsConfig.TagWithLeaders)
                            {
                                // This runs after MakeTagOthers and covers every rule, so the
                                // leader flag is set on every detail that has a template chosen,
                                // including those set by the three calls above.
                                sTagsConfig.TaggingRules.SelectMany(x => x.TaggingDetails).Where(x => x.TaggingTemplate.TaggingGUID.GUID != "-1").ForEachExt(x =>
                                {
                                    x.LeaderConfig.TagWithLeader = true;
                                });
                            }

                            // Clears the old flag on the item, since its effect now lives in the
                            // tagging configuration.
                            asmViewItem.TagOtherCategories = false;
                            okTagOthers = true;
                        }

                        // The name lists the parts that were filled; it is made unique against
                        // existing names before being applied.
                        var newName = GetSTagsConfigNameByConfigs(
                            okStrFraming,
                            okParts,
                            okPointFaceBased,
                            okTagOthers);

                        newName = TreeConfigurationSelectionViewModel.GetNonExestingName(newName, sTagsConfigNamesList);
                        sTagsConfig.Name = newName;

                        // Stored under its key so later items with the same old settings point to
                        // this same configuration.
                        interLaierDict.Add(key, sTagsConfig);
                        sTagsConfigNamesList.Add(sTagsConfig.Name);
                    }

                    // Links the item to the new configuration by ID and clears the old ids and
                    // names, which keeps the item out of the filter on the next load.
                    asmViewItem.TaggingTemplate.TaggingGUID.GUID = sTagsConfig.ID.ToString();
                    asmViewItem.TagTemplateThird.TagTemplateID = -1;
                    asmViewItem.TagTemplateSecond.TagTemplateID = -1;
                    asmViewItem.TagTemplate.TagTemplateID = -1;

                    asmViewItem.TagTemplateThird.TagTemplateName = null;
                    asmViewItem.TagTemplateSecond.TagTemplateName = null;
                    asmViewItem.TagTemplate.TagTemplateName = null;
                }

                // The check uses the shared dictionary, so once any earlier file produced a
                // conversion, every later file is persisted as well.
                if (interLaierDict.Count > 0)
                {
                    config.Item.Persist("");
                }
            }

            return interLaierDict.Values.ToList();
        }

        /// <summary>
        /// Joins localized captions for the parts that were filled, putting the localized "and"
        /// between them. For example, true, false, true, false gives the framing caption, then
        /// "and", then the connections caption. All false gives an empty string.
        /// </summary>
        private string GetSTagsConfigNameByConfigs(bool okStrFraming, bool okParts, bool okPointFaceBased, bool okTagOthers)
        {
            string name = "";
            if (okStrFraming)
            {
                name += Localization.GetString("globalCaptionStructuralFraming");
            }

            if (okParts)
            {
                // The separator is added only after text that does not already end in a space, so
                // the first caption never gets a leading "and".
                if (name.Length > 0 && !name.EndsWith(" "))
                {
                    name += " " + Localization.GetString("globalCaptionAnd") + " ";
                }

                name += Localization.GetString("globalCaptionParts");
            }

            if (okPointFaceBased)
            {
                if (name.Length > 0 && !name.EndsWith(" "))
                {
                    name += " " + Localization.GetString("globalCaptionAnd") + " ";
                }

                name += Localization.GetString("globalCaptionStructConnections");
            }

            if (okTagOthers)
            {
                if (name.Length > 0 && !name.EndsWith(" "))
                {
                    name += " " + Localization.GetString("globalCaptionAnd") + " ";
                }

                name += Localization.GetString("globalCaptionTagOther");
            }

            return name;
        }

        /// <summary>
        /// Returns true only when the old slot had a template id; that flag feeds the generated
        /// name. With groupId -1 the rule is found by category, otherwise by group id.
        /// </summary>
        private bool CreateTagPropertiesByOldConfig(
            TagTemplateConfigItem tTempl, TaggingConfiguration tc
            , Autodesk.Revit.DB.BuiltInCategory tagCategory, int groupId = -1
            , bool tagWithLeader = false)
        {
            if (tTempl.TagTemplateID != -1)
            {
                TaggingRule trule
                    = groupId == -1 ?
                    tc.TaggingRules.FirstOrDefault(x => x.Category == (int)tagCategory) :
                    tc.TaggingRules.FirstOrDefault(x => x.GroupId == groupId);

                // The document's tag templates are loaded on first use so that GetTemplate can
                // resolve the stored id.
                if (tTempl.AllTemplates == null)
                {
                    tTempl.SetAllTemplates(TagTemplateConfigItem.GetAllTagTemplatesInDocument(_doc), _doc);
                }

                if (tTempl.TagTemplateID != -1)
                {
                    // Every detail of the rule points to the element id of the resolved tag
                    // template, written as a string into the GUID field.
                    trule.TaggingDetails.ForEachExt(x => { x.TaggingTemplate.TaggingGUID.GUID = tTempl.GetTemplate(_doc).Id.ToString(); });
                }

                // The leader setting from the old configuration is applied to every detail of the
                // rule, whether or not a template was assigned.
                trule.TaggingDetails.ForEachExt(x => { x.LeaderConfig.TagWithLeader = tagWithLeader; });

                if (tagCategory == (Autodesk.Revit.DB.BuiltInCategory)(-2001320))
                {
                    var taggingDetailsVertical = trule.TaggingDetails.FirstOrDefault(x => x.TagOrientation == TagOrientation.Vertical
                        && x.IsTagOrientationVisible);
                    if (taggingDetailsVertical != null)
                    {
                        taggingDetailsVertical.TagOrientation = TagOrientation.Vertical;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills a fixed set of rules, chosen by group id or by category value, for the old
        /// tag-other-categories option. Each rule first gets SetTagTypes, and then each of its
        /// details takes the second entry of its template list.
        /// </summary>
        private void MakeTagOthers(TaggingConfiguration tc)
        {
            TaggingRule
            trule = tc.TaggingRules.FirstOrDefault(
            x => x.GroupId == 3);

            // SetTagTypes is called before the details are read, so their template lists are
            // populated before the assignment below.
            trule.SetTagTypes();

            trule.TaggingDetails.ForEachExt(x =>
            {
                // Skip(1) passes over the first entry of AllTemplates; when the list has fewer
                // than two entries the GUID becomes "-1", meaning no template.
                x.TaggingTemplate.TaggingGUID.GUID
                    = (x.TaggingTemplate.AllTemplates.Skip(1).FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            }
            );

            // The same pattern repeats for every rule below: find by group id or category, call
            // SetTagTypes, and assign the second template entry or "-1".
            TaggingRule
             trule_m = tc.TaggingRules.FirstOrDefault(x => x.GroupId == 2);
            trule_m.SetTagTypes();

            trule_m.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID
                    = (x.TaggingTemplate.AllTemplates.Skip(1).FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });


            TaggingRule
                trule1 = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000011);
            trule1.SetTagTypes();


            trule1.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID
                    = (x.TaggingTemplate.AllTemplates.Skip(1).FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule2 = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000014);
            trule2.SetTagTypes();

            trule2.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1).FirstOrDefault() ??
                                                     new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
           trule3 = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000023);
            trule3.SetTagTypes();

            trule3.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1).FirstOrDefault() ??
                                                     new GuidAndName("-1", "-1")).GUID;
            });

            // Rules found by group id (3, 2, 4 and 6) and rules found by category value are
            // handled alike; only the lookup key differs.
            TaggingRule
                trule_marks = tc.TaggingRules.FirstOrDefault(x => x.GroupId == 4);
            trule_marks.SetTagTypes();

            trule_marks.TaggingDetails.ForEachExt(x =>
            {
                {
                    x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                        .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
                }
            });
            TaggingRule
                trule1_r = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008000);
            trule1_r.SetTagTypes();



            trule1_r.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule1_m = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008044);
            trule1_m.SetTagTypes();

            trule1_m.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
               trule1_txt = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008130);
            trule1_txt.SetTagTypes();

            trule1_txt.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
               trule2_txt = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008132);
            trule2_txt.SetTagTypes();

            trule2_txt.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });


            TaggingRule
                trule1_connections = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008010);
            trule1_connections.SetTagTypes();

            trule1_connections.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule2_connections = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008049);
            trule2_connections.SetTagTypes();

            trule2_connections.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule3_connections = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008128);
            trule3_connections.SetTagTypes();


            trule3_connections.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule4_connections = tc.TaggingRules.FirstOrDefault(x => x.Category == -2008126);
            trule4_connections.SetTagTypes();

            trule4_connections.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule1_loads = tc.TaggingRules.FirstOrDefault(x => x.Category == -2001300);
            trule1_loads.SetTagTypes();

            trule1_loads.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });


            TaggingRule
                trule1_cbeam = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000032);
            trule1_cbeam.SetTagTypes();

            trule1_cbeam.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });


            TaggingRule
                trule1_tr = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000160);
            trule1_tr.SetTagTypes();

            trule1_tr.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });


            TaggingRule
                 trule1_text = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000267);
            trule1_text.SetTagTypes();

            trule1_text.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule1_floors = tc.TaggingRules.FirstOrDefault(x => x.Category == -2000120);
            trule1_floors.SetTagTypes();

            trule1_floors.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            // Group 6 is handled like the other group-based rules above.
            TaggingRule
                   trule_group6 = tc.TaggingRules.FirstOrDefault(x => x.GroupId == 6);
            trule_group6.SetTagTypes();

            trule_group6.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });

            TaggingRule
                trule1_abs = tc.TaggingRules.FirstOrDefault(x => x.Category == -2009000);
            trule1_abs.SetTagTypes();

            trule1_abs.TaggingDetails.ForEachExt(x =>
            {
                x.TaggingTemplate.TaggingGUID.GUID = (x.TaggingTemplate.AllTemplates.Skip(1)
                                                         .FirstOrDefault() ?? new GuidAndName("-1", "-1")).GUID;
            });
        }

        /// <summary>
        /// Copies the shipped configurations in when the repository folder is empty. It does
        /// nothing if no component library path is set or the library repository yields no
        /// configurations. Errors are swallowed.
        /// </summary>
        private void OnNoConfigurationFoundCreateDefault(bool checkForNotFound = true)
        {
            try
            {
                string strPath = AppDomainUtils.ConfigAppDomain.GetComponentLibaryPath();

                if (string.IsNullOrEmpty(strPath))
                {
                    return;
                }

                string unitType = AppDomainUtils.ConfigAppDomain.GetComponentLibraryUnitType();
                // The library subfolder is chosen by unit type, so each unit type has its own set
                // of shop drawing configurations.
                string strFinalPath = Path.Combine(strPath, unitType, "Shop Drawing Configurations");
                var repo1 = new AssemblyViewConfigRepositoryFromLibrary(_doc, strFinalPath);

                if (repo1.Configurations == null)
                {
                    return;
                }

                foreach (DeserializedObjectFromFile<DefaultWorkShopmanager> workShopmanager in repo1.Configurations)
                {
                    // Each library configuration is persisted; ReLoad(false) below then rereads
                    // this repository's folder.
                    workShopmanager.Item.Persist("");
                }

                // Only in the smart assemblies tool, the library configuration with this exact
                // name becomes the stored default, when it is present.
                if (GLOBAL_SETTINGS.IsSmartAssembliesTool)
                {
                    if (repo1.Configurations.Any(x => x.Item.ConfigurationName == "Example With Smart dim"))
                    {
                        DefaultConfigInfo.ConfigurationName = "Example With Smart dim";
                        DefaultConfigInfo.Persist();
                    }
                }

                // Passing false stops an empty result from calling this method again.
                ReLoad(false);
            }
            catch { }

        }

        /// <summary>
        /// Returns the configuration whose name matches the stored default. First throws when none
        /// match, and the catch then falls back to the first configuration not named "-1", or null
        /// when there is none.
        /// </summary>
        public DeserializedObjectFromFile<DefaultWorkShopmanager> GetDefaultConfig()
        {
            try
            {
                var res = Configurations.First(x => x.Item.ConfigurationName == _defaultConfigInfo.ConfigurationName);
                if (res != null)
                {
                    return res;
                }
            }
            catch
            {

            }

            return Configurations.FirstOrDefault(x => x.Item.ConfigurationName != "-1");
        }

        /// <summary>
        /// Reloads when nothing is loaded, which can pull in library defaults, then rebinds every
        /// configuration to doc. It prefers the default name, then the first entry. When the list
        /// is empty, First throws and a new DefaultWorkShopmanager for doc is returned instead.
        /// </summary>
        public IWorkShopmanager GetDefaultConfiggg(Autodesk.Revit.DB.Document doc)
        {
            try
            {
                if (!_configurations.Any())
                {
                    ReLoad();
                }

                var configurationBaseInfo = GetConfigBaseInfo(doc);
                var res = configurationBaseInfo.FirstOrDefault(x => x.ConfigurationName == _defaultConfigInfo.ConfigurationName);

                if (res != null)
                {
                    return res;
                }

                res = configurationBaseInfo.First();

                if (res != null)
                {
                    return res;
                }
            }
            catch { }

            return new DefaultWorkShopmanager(doc);
        }

        /// <summary>
        /// Reads the document's dimensioning configurations once and shares that list across every
        /// refresh, instead of each refresh reading the document again. Null entries are skipped.
        /// An exception ends the loop and returns the configurations gathered so far.
        /// </summary>
        public List<IWorkShopmanager> GetConfigBaseInfo(Autodesk.Revit.DB.Document doc, bool addToCount = false)
        {
            var res = new List<IWorkShopmanager>();
            try
            {
                var dimensionConfigurations = DimensioningConfigItem.GetAllDimensioningConfigs(doc);

                foreach (var configurationsItem in Configurations)
                {
                    if (configurationsItem == null)
                    {
                        continue;
                    }

                    RefreshConfigValuesAfterReadFromFile(doc, addToCount, configurationsItem.Item, dimensionConfigurations);

                    res.Add(configurationsItem.Item);
                }
            }
            catch
            {

            }

            return res;
        }

        /// <summary>
        /// Binds a configuration read from a file to doc. Steps run only when ViewsConfig is set,
        /// and the handler steps each have their own catch so one failure does not stop the next.
        /// FixSheetStuff runs after the try, so it is reached even when earlier steps throw.
        /// </summary>
        public static void RefreshConfigValuesAfterReadFromFile(Autodesk.Revit.DB.Document doc, bool addToCount,
            DefaultWorkShopmanager config, List<GuidAndName> dimensionConfigs = null)
        {
            try
            {
                var defaultWorkShopmanager = config;
                if (defaultWorkShopmanager.ViewsConfig != null)
                {
                    try
                    {
                        defaultWorkShopmanager.Doc = doc;
                        defaultWorkShopmanager.AssemblyViewsConfig.Doc = doc;
                        defaultWorkShopmanager.AssemblyViewsConfig.AssemblyViewConfigItems.ForEach(x =>
                        {
                            // Removing the handler before adding it keeps exactly one subscription
                            // when the same configuration is refreshed repeatedly; removing a
                            // handler that is not attached does nothing.
                            x.PropertyChanged -= defaultWorkShopmanager.OnItemPropertyChanged;
                            x.PropertyChanged += defaultWorkShopmanager.OnItemPropertyChanged;

                        });
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Items without a view template are skipped, since their ViewTemplate
                        // cannot take a handler.
                        defaultWorkShopmanager.AssemblyViewsConfig.AssemblyViewConfigItems.FindAll(y => y.ViewTemplate != null).ForEach(x =>
                        {
                            x.ViewTemplate.PropertyChanged -= defaultWorkShopmanager.OnItemPropertyChanged;
                            x.ViewTemplate.PropertyChanged += defaultWorkShopmanager.OnItemPropertyChanged;
                        });
                    }
                    catch
                    {
                    }

                    try
                    {
                        defaultWorkShopmanager.AssemblyViewsConfig.AssemblyViewConfigItems.
                            ForEach(x => { x.SetDoc(doc); });
                    }
                    catch
                    {
                    }


                    // Runs after the document has been attached to each item, because PostGet
                    // receives the same doc.
                    AssemblyViewConfig.PostGet(defaultWorkShopmanager.AssemblyViewsConfig, doc);

                    // Only when addToCount is true; the constructor and GetConfigBaseInfo by
                    // default pass false.
                    if (addToCount)
                    {
                        defaultWorkShopmanager.AssemblyViewsConfig.AddEmptyUpToCount(20);
                    }

                    defaultWorkShopmanager.AssemblyViewsConfig.SetAllViewTemplates(doc);
                    defaultWorkShopmanager.AssemblyViewsConfig.SetAllTagTemplates(doc);

                    // Without a supplied list the dimensioning and tagging choices are read from
                    // the document; with one, the given list is used as is.
                    if (dimensionConfigs == null)
                    {
                        defaultWorkShopmanager.AssemblyViewsConfig.SetAllDimensioningAndTaggingTemplates(doc);
                    }
                    else
                    {
                        defaultWorkShopmanager.AssemblyViewsConfig.SetAllDimensioningAndTaggingTemplates(dimensionConfigs);
                    }

                    defaultWorkShopmanager.AssemblyViewsConfig.DetailViewNameSettings.SynchronizeSelectedWithAvailabale();
                }
            }
            catch
            {
            }


            if (config != null && config != null) FixSheetStuff(config, doc);
        }

        /// <summary>
        /// For the framing tool only, items that refer to one of the older framing dimension
        /// configurations are repointed to the document's default smart dimension configuration.
        /// Items with "-1" or a GUID not found among the old configurations keep their value.
        /// </summary>
        private static void MigrateOldDimensioningConfigsToNew(
            DefaultWorkShopmanager config,
            Autodesk.Revit.DB.Document doc)
        {
            try
            {
                if (GLOBAL_PARAMETERS.IsFramingTool)
                {
                    // The query is deferred, so Any and the loop below each evaluate it against
                    // the current item list.
                    var assemblyViewItemsWithDimension = config.AssemblyViewsConfig.AssemblyViewConfigItems.Where(x =>
                        x.DimensioningTemplate != null && x.DimensioningTemplate.DimensioningGUID.GUID != "-1");

                    if (assemblyViewItemsWithDimension.Any())
                    {
                        var oldDimConfigs = new FrameDimensionConfigRepository().GetConfigBaseInfo(false);
                        DimensioningConfig newDimConfig = SmartDimensionConfigurationRepository.GetDefaultConfiguration(doc); // convert old dimensionings to new
                        if (newDimConfig != null)
                            foreach (AssemblyViewConfigItem itemWithDimension in assemblyViewItemsWithDimension)
                            {
                                if (oldDimConfigs.Any(x => x.GUID == itemWithDimension.DimensioningTemplate.DimensioningGUID.GUID))
                                    itemWithDimension.DimensioningTemplate.DimensioningGUID = new GuidAndName(newDimConfig.ID.ToString(), newDimConfig.Name);
                            }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces items marked as Sheet that are not AssemblyViewSheetConfigItem objects with new
        /// sheet items. Each new item carries the old item's view name, view template and
        /// assembly-view create flag, plus the configuration's title block.
        /// </summary>
        private static void FixSheetStuff(DefaultWorkShopmanager defaultWorkShopmanager,
            Autodesk.Revit.DB.Document doc)
        {
            try
            {
                if (defaultWorkShopmanager != null && defaultWorkShopmanager.AssemblyViewsConfig != null)
                {
                    var sheetsWrongType =
                        defaultWorkShopmanager.AssemblyViewsConfig.AssemblyViewConfigItems.Where(x =>
                            x.AssemblieViewType == RevitAssemblyViewType.Sheet &&
                            !(x is AssemblyViewSheetConfigItem)).ToList();
                    if (sheetsWrongType.Any())
                    {
                        // Each replacement has its own catch, so one item that fails to convert
                        // does not stop the rest.
                        for (int i = sheetsWrongType.Count - 1; i >= 0; i--)
                        {
                            try
                            {
                                var items = defaultWorkShopmanager.AssemblyViewsConfig.AssemblyViewConfigItems;
                                // The position is looked up again inside the list before writing
                                // the new item into that slot.
                                var pos = items.IndexOf(sheetsWrongType[i]);
                                items[pos] = new AssemblyViewSheetConfigItem(
                                    defaultWorkShopmanager.AssemblyViewsConfig.SheetConfig.GetTitleBlockSymbol(doc),
                                    RevitAssemblyViewType.Sheet, sheetsWrongType[i].IsCreateViewOrCreateFreeView(WorkshopViewType.AssemblyView),
                                    sheetsWrongType[i].ViewName, doc, sheetsWrongType[i].ViewTemplate, false);
                                // Assigning the list back goes through the property setter after
                                // each replacement.
                                defaultWorkShopmanager.AssemblyViewsConfig.AssemblyViewConfigItems = items;
                            }
                            catch { }
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Exact, case-sensitive name match; returns null when no configuration has that name or
        /// the lookup throws.
        /// </summary>
        public DefaultWorkShopmanager GetConfiguration(string name)
        {
            DefaultWorkShopmanager result = null;
            try
            {
                var res = Configurations.FirstOrDefault(x => x.Item.ConfigurationName == name);

                if (res != null)
                {
                    result = res.Item;
                }
            }
            catch
            {

            }

            return result;
        }

        public DefaultWorkShopmanager GetDefaultConfig(FrameLayerType frameLayerType)
        {

            return null;
        }

        /// <summary>
        /// Builds a new repository on every call, so the folder is read again and may be converted
        /// or filled with defaults before the default is chosen.
        /// </summary>
        public static IWorkShopmanager GetDefaultConfig(Autodesk.Revit.DB.Document doc)
        {
            var repo = GetRepository(doc);
            return repo.GetDefaultConfiggg(doc);
        }

        /// <summary>
        /// Also builds a fresh repository per call; returns null when no configuration has that
        /// name.
        /// </summary>
        public static DefaultWorkShopmanager GetConfigByName(Autodesk.Revit.DB.Document doc, string configurationName)
        {
            var repo = GetRepository(doc);
            return repo.GetConfiguration(configurationName);
        }

        /// <summary>
        /// Uses the global workshop drawing path with checkForNotFound left true, so an empty
        /// folder gets the library configurations.
        /// </summary>
        public static AssemblyViewConfigRepository GetRepository(Autodesk.Revit.DB.Document doc)
        {
            return new AssemblyViewConfigRepository(GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath(), doc);
        }
    }
}
