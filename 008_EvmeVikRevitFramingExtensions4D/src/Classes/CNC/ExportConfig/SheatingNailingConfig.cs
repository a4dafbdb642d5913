/*
 * Holds the sheathing nailing settings that are saved through XML serialization and edited in WPF:
 * a list of items keyed by offset type, each carrying three values, plus layout, rounding and
 * line-drawing options. InitNew builds the default list, and AddMissing brings a loaded list up to
 * the current set of item types, then switches some items to DoubleOrString storage. Readers get
 * values by offset type and layer through GetLayerValue, or get a nailers filter through
 * GetNailersFilterForLayer, which needs AvailableNailersFilters filled first. Parts filter rules
 * are edited in a three-filter dialog reached through ShowPartsFilteringCommand, which works on
 * PartsFilteringVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Filtering.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing;
using EvmeVik.Revit.FramingExtensions4D.Forms.Converters;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.View;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using Mui = Ac.Mui.Localization;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// Setters that call OnPropertyChanged let bound views re-read the value; the others change the
    /// value without notifying.
    /// </summary>
    public class SheatingNailingConfig : UiGroupCaption 
    {
        /// <summary>
        /// The list exists from construction, so InitNew's collection initializer and AddMissing
        /// both work on this same instance.
        /// </summary>
        private List<SheatingNailingConfigItem> _configItems = new List<SheatingNailingConfigItem>();
        private SheatNailingType _sheatNailing = SheatNailingType.Complete;
        private SheatNailingLayoutType _sheatNailsLayout;
        private RoundingType _nailsSpacingRoundingType;
        private bool _drawNailingLines;
        /// <summary>
        /// Null until assigned; the filter dialog command reads its three filters, so it must be
        /// set before that command runs.
        /// </summary>
        private FilteringBy3ViewModel<Element, Parameter, object> _partsFilteringVm;

        /// <summary>
        /// Not written to XML; it starts as an EmptyFilter so readers get a filter object even
        /// before one is assigned.
        /// </summary>
        [XmlIgnore]
        public IFilter<Element> NailingPartsFiltering { get; set; } = new EmptyFilter<Element>();

        /// <summary>
        /// Persisted rules for the parts filter; the dialog command reads and writes Filters[0] to
        /// Filters[2], so the list needs at least three entries.
        /// </summary>
        public FilteringRules PartsFilterRules { get; set; } = new FilteringRules();

        private ICommand _showPartsFilteringCommand { get; set; }
        [XmlIgnore]
        public ICommand ShowPartsFilteringCommand
        {
            get
            {
                // Built lazily on first read and then cached, so every binding gets the same
                // command unless the setter replaces it.
                if (this._showPartsFilteringCommand == null)
                {
                    this._showPartsFilteringCommand = new RelayCommandWithRS(new Action<object>(this.ExecuteShowPartsFilteringCommand));
                }
                return this._showPartsFilteringCommand;
            }
            set => this._showPartsFilteringCommand = value;
        }

        [XmlIgnore]
        public FilteringBy3ViewModel<Element, Parameter, object> PartsFilteringVM
        {
            get => this._partsFilteringVm;
            set
            {
                // The field is stored before the notification so listeners that re-read the
                // property see the new view model.
                this._partsFilteringVm = value;
                this.OnPropertyChanged(nameof(PartsFilteringVM));
            }
        }

        /// <summary>
        /// unfiltered available filter rules
        /// </summary>
        [XmlIgnore]
        public List<IFilterBy<Element, Parameter, object>> AvailableNailersFilters { get; set; }

        /// <summary>
        /// Order matters: AddMissing places new items relative to existing ones, and
        /// GetAsCncNailingConfig keeps this order.
        /// </summary>
        public List<SheatingNailingConfigItem> ConfigItems
        {
            get => this._configItems;
            set => this._configItems = value;
        }

        public SheatNailingType SheatNailing
        {
            get => this._sheatNailing;
            set => this._sheatNailing = value;
        }

        public SheatNailingLayoutType SheatNailsLayout
        {
            get => this._sheatNailsLayout;
            set
            {
                this._sheatNailsLayout = value;
                this.OnPropertyChanged(nameof(SheatNailsLayout));
            }
        }

        public RoundingType NailsSpacingRoundingType
        {
            get => this._nailsSpacingRoundingType;
            set
            {
                this._nailsSpacingRoundingType = value;
                this.OnPropertyChanged(nameof(NailsSpacingRoundingType));
            }
        }

        public bool DrawNailingLines
        {
            get => this._drawNailingLines;
            set => this._drawNailingLines = value;
        }

        /// <summary>
        /// Builds the default fourteen items; NailToStuds, FromSelfEnd_Nr4Studs and
        /// TopHeaderNailedWithStuds are not among them and only appear through AddMissing.
        /// </summary>
        public static SheatingNailingConfig InitNew()
        {
            // Each local holds the millimetre amount in its name in Revit's internal unit of feet,
            // e.g. mm10 = 10 / 304.8 ≈ 0.0328.
            double mm10 = 0.032808399;
            double mm14 = 0.0459317585;
            double mm15 = 0.0492125984;
            double mm16 = 0.0524934383;
            double mm18 = 0.0590551181;
            double mm20 = 0.0656167979;
            double mm22 = 0.0721784777;
            double mm26 = 0.0853018373;
            // The ConfigItems initializer has no new, so it calls Add on the list created by the
            // field initializer, in the order written.
            return new SheatingNailingConfig()
            {
                ConfigItems =
                {
                    new SheatingNailingConfigItem(
                        NailingLineOffsetType.FromSideEdge_Nr1,
                        mm18,
                        mm22,
                        mm26,
                        StorageEnum.Double),
                    new SheatingNailingConfigItem(
                        NailingLineOffsetType.FromSideEdge_Nr1_Vertical,
                        mm18,
                        mm22,
                        mm26,
                        StorageEnum.Double),
                    new SheatingNailingConfigItem(NailingLineOffsetType.FromParallelSplitEdge_Nr2, mm10, mm10, mm10, StorageEnum.Double),
                    new SheatingNailingConfigItem(NailingLineOffsetType.FromSelf_Nr3, 0, 0, 0, StorageEnum.Double),
                    new SheatingNailingConfigItem(NailingLineOffsetType.FromSelfEnd_Nr4, mm20, mm20, mm20, StorageEnum.Double),
                    new SheatingNailingConfigItem(NailingLineOffsetType.FromSplitingEdge_Nr5, mm15, mm15, mm15, StorageEnum.Double),
                    new SheatingNailingConfigItem(NailingLineOffsetType.FromSplitingEdgeVertical_Nr5, mm15, mm15, mm15, StorageEnum.Double),
                    new SheatingNailingConfigItem(
                        NailingLineOffsetType.MinimalFromSideEdge_Nr6,
                        mm10,
                        mm14,
                        mm16,
                        StorageEnum.Double),
                    CreateDefaultNailingByCenterConfigItem(NailingLineOffsetType.VerticalCenterNailingbyWidth),
                    CreateDefaultNailingByCenterConfigItem(NailingLineOffsetType.HorizontalCenterNailingbyLength),
                    CreateDefaultNailingSpacingConfigItem(NailingLineOffsetType.NailingSpacingInterior),
                    CreateDefaultNailingSpacingConfigItem(NailingLineOffsetType.NailingSpacingExterior),
                    SheatingNailingConfigItem.CreateDefaultNailingDeviceConfigItem(),
                    SheatingNailingConfigItem.CreateDefaultNailersFilteringConfigItem()
                }               
            };           
        }

        /// <summary>
        /// Projects each item's NailingConfig into a new list in ConfigItems order; items are not
        /// copied, only their NailingConfig references are collected.
        /// </summary>
        public CncNailingConfiguration GetAsCncNailingConfig()
        {
            return new CncNailingConfiguration()
            {
                ConfigItems = _configItems.Select(x => x.NailingConfig).ToList()
            };
        }

        /// <summary>
        /// Any exception is caught and the command ends silently with no dialog shown or rules left
        /// as far as it got.
        /// </summary>
        private void ExecuteShowPartsFilteringCommand(object param)
        {
            try
            {
                var window = new ThreeFilterWindow();
                // Loads the persisted rules into the view model's three filters before showing the
                // window, so the dialog opens with the saved state.
                PersitedFilterWithBooleanOperationManager<Element, Autodesk.Revit.DB.Parameter>.SetValuesByConfig(PartsFilteringVM.Filter1, PartsFilterRules.Filters[0]);
                PersitedFilterWithBooleanOperationManager<Element, Autodesk.Revit.DB.Parameter>.SetValuesByConfig(PartsFilteringVM.Filter2, PartsFilterRules.Filters[1]);
                PersitedFilterWithBooleanOperationManager<Element, Autodesk.Revit.DB.Parameter>.SetValuesByConfig(PartsFilteringVM.Filter3, PartsFilterRules.Filters[2]);
                window.DataContext = this.PartsFilteringVM;
                window.Title = Mui.GetString("labelPartsFilter");                
                // ShowDialog returns a nullable bool; only an explicit true counts as accept, so
                // cancel or closing leaves PartsFilterRules untouched.
                if (window.ShowDialog().GetValueOrDefault(false))
                {
                    // On accept, each edited filter is converted back into its persisted form and
                    // stored in the same slot it was loaded from.
                    PartsFilterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(PartsFilteringVM.Filter1);
                    PartsFilterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(PartsFilteringVM.Filter2);
                    PartsFilterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(PartsFilteringVM.Filter3);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// inserts missing defaults (allows drawing settings upgrading)
        /// </summary>
        internal void AddMissing()
        {
            // Removes every NailingSpacing item; the Interior and Exterior spacing items are added
            // further down if absent.
            if (ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.NailingSpacing))
            {
                ConfigItems.RemoveAll(x => x.NailingOffsetType == NailingLineOffsetType.NailingSpacing);
            }

            // If FromSideEdge_Nr1 is absent, FindIndex gives -1 and the vertical item is inserted
            // at index 0.
            int index = ConfigItems.FindIndex(x => x.NailingOffsetType == NailingLineOffsetType.FromSideEdge_Nr1);
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.FromSideEdge_Nr1_Vertical))
            {
                ConfigItems.Insert(index + 1,
                    SheatingNailingConfigItem.CreateVerticalSideOffsetConfigItem(StorageEnum.DoubleOrString));
            }

            // The vertical centre item goes right after MinimalFromSideEdge_Nr6, or at index 0
            // when that item is absent.
            index = ConfigItems.FindIndex(x => x.NailingOffsetType == NailingLineOffsetType.MinimalFromSideEdge_Nr6);
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.VerticalCenterNailingbyWidth))
            {
                ConfigItems.Insert(index + 1, CreateDefaultNailingByCenterConfigItem(NailingLineOffsetType.VerticalCenterNailingbyWidth));
            }

            // The index is looked up again after the previous insert, so the horizontal centre
            // item lands directly after the vertical one.
            index = ConfigItems.FindIndex(x => x.NailingOffsetType == NailingLineOffsetType.VerticalCenterNailingbyWidth);
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.HorizontalCenterNailingbyLength))
            {
                ConfigItems.Insert(index + 1,
                    CreateDefaultNailingByCenterConfigItem(NailingLineOffsetType.HorizontalCenterNailingbyLength));
            }

            // Inserting at Count - 1 puts the item ahead of the current last item; with fourteen
            // items lacking Interior, it goes in at index 13, just before the last one.
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.NailingSpacingInterior))
            {
                ConfigItems.Insert(ConfigItems.Count() - 1,
                    CreateDefaultNailingSpacingConfigItem(NailingLineOffsetType.NailingSpacingInterior));
            }

            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.NailingSpacingExterior))
            {
                // Runs after the Interior step, so Exterior lands between Interior and the same
                // last item.
                ConfigItems.Insert(ConfigItems.Count() - 1,
                    CreateDefaultNailingSpacingConfigItem(NailingLineOffsetType.NailingSpacingExterior));
            }

            // Appended at the end; this must run before the TopHeaderNailedWithStuds step, which
            // inserts after it.
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.NailToStuds))
            {
                ConfigItems.Add(SheatingNailingConfigItem.CreateDefaultNailToStudsConfigItem());
            }
            
            // Uses the same default as CreateDefaultFromSelfEndStudsConfigItem and is placed right
            // after FromSelfEnd_Nr4.
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.FromSelfEnd_Nr4Studs))
            {
                int insertIndex = ConfigItems.FindIndex(x => x.NailingOffsetType == NailingLineOffsetType.FromSelfEnd_Nr4);
                ConfigItems.Insert(insertIndex + 1, CreateDefaultFromSelfEndStudsConfigItem());
            }
            
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.FromSplitingEdgeVertical_Nr5))
            {
                // This value equals mm20 in InitNew, while InitNew's own default for this type
                // uses mm15, so upgraded and new settings start with different values.
                double dValue = 0.0656167979;
                int insertIndex = ConfigItems.FindIndex(x => x.NailingOffsetType == NailingLineOffsetType.FromSplitingEdge_Nr5);
                ConfigItems.Insert(insertIndex + 1, new SheatingNailingConfigItem(
                    NailingLineOffsetType.FromSplitingEdgeVertical_Nr5,
                    dValue,
                    dValue,
                    dValue,
                    StorageEnum.Double));
            }

            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.TopHeaderNailedWithStuds))
            {
                // NailToStuds is guaranteed present by now, so the header item goes directly after
                // it.
                int insertIndex = ConfigItems.FindIndex(x => x.NailingOffsetType == NailingLineOffsetType.NailToStuds);
                ConfigItems.Insert(insertIndex + 1,
                    SheatingNailingConfigItem.CreateDefaultTopHeaderNailedWithStudsConfigItem());
            }
            
            // Appended at the end, so on an upgraded list it follows any items added above.
            if (!ConfigItems.Any(x => x.NailingOffsetType == NailingLineOffsetType.NailersFilteringRules))
            {
                ConfigItems.Add(SheatingNailingConfigItem.CreateDefaultNailersFilteringConfigItem());
            }

            // Runs last, so items inserted by this method with Double storage are switched as well
            // when their type matches.
            ChangeStorageTypeToNew();
        }

        /// <summary>
        /// parameter valueas durring creation are Internal Unit so config items converts them to relative
        /// </summary>
        private void ChangeStorageTypeToNew()
        {
            // Only the four types listed are switched to DoubleOrString; every other item keeps
            // its current storage type.
            foreach (var configItem in ConfigItems)
            {
                switch (configItem.NailingOffsetType)
                {
                    case NailingLineOffsetType.FromSideEdge_Nr1:
                    case NailingLineOffsetType.FromParallelSplitEdge_Nr2:
                    case NailingLineOffsetType.FromSelf_Nr3:
                    case NailingLineOffsetType.MinimalFromSideEdge_Nr6:
                        
                        configItem.StorageType = StorageEnum.DoubleOrString;
                        break;
                    default:
                        break;
                }
            }
        }

        private static SheatingNailingConfigItem CreateDefaultNailingSpacingConfigItem(
            NailingLineOffsetType nailingOffsetType)
        {
            // All three values are set to the same spacing.
            double spacingInternal = 0.32808399;
            return new SheatingNailingConfigItem(nailingOffsetType, spacingInternal, spacingInternal, spacingInternal, StorageEnum.Double);
        }

        /// <summary>
        /// Centre-nailing items start with zero for all three values.
        /// </summary>
        private static SheatingNailingConfigItem CreateDefaultNailingByCenterConfigItem(
            NailingLineOffsetType nailingOffsetType)
        {
            return new SheatingNailingConfigItem(
                nailingOffsetType,
                0,
                0,
                0,
                StorageEnum.Double);
        }

        public static SheatingNailingConfigItem CreateDefaultFromSelfEndStudsConfigItem()
        {
            double dValue = 0.0656167979;
            return new SheatingNailingConfigItem(NailingLineOffsetType.FromSelfEnd_Nr4Studs, dValue, dValue, dValue, StorageEnum.Double);
        }
        
        /// <summary>
        /// Takes the first item with the offset type and returns FirstLayer, SecondLayer or
        /// ThirdLayer for layer 1, 2 or 3; an absent type, any other layer number or an exception
        /// gives 0, e.g. (FromSelfEnd_Nr4, 2) returns SecondLayer while (FromSelfEnd_Nr4, 4)
        /// returns 0.
        /// </summary>
        public double GetLayerValue(NailingLineOffsetType offsetType, int sheathingLayerNumber)
        {
            try
            {
                var configItem = ConfigItems.Find(x => x.NailingOffsetType == offsetType);
                if (configItem != null)
                {
                    if (sheathingLayerNumber == 1)
                    {
                        return configItem.FirstLayer;
                    }
                    else if (sheathingLayerNumber == 2)
                    {
                        return configItem.SecondLayer;
                    }
                    else if (sheathingLayerNumber == 3)
                    {
                        return configItem.ThirdLayer;
                    }
                }
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// get filter (Revit param) for config as IFilter instance 
        /// </summary>
        /// <param name="sheathingLayerNumber">only layer with Nailing Line</param>
        /// <returns></returns>
        public IFilter<Element> GetNailersFilterForLayer(int sheathingLayerNumber)
        {
            try
            {
                // Without available filter definitions there is nothing to build the rules
                // against, so it falls through to the empty filter.
                if (!CollectionUtils.IsNullOrEmptyIList(AvailableNailersFilters))
                {
                    var nailersRule =
                        this.ConfigItems.Find(x =>
                            x.NailingOffsetType ==
                            EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing.NailingLineOffsetType
                                .NailersFilteringRules);

                    // The null-conditional check covers both a missing NailersFilteringRules item
                    // and an item without a NailingConfig.
                    if (nailersRule?.NailingConfig != null)
                    {
                        // Builds a filter from that layer's stored rules, matching them against
                        // the available filter definitions; the rules are cast to IFilters, and a
                        // failed cast is caught below.
                        return EvmeVik.CommonControls.Filtering.Implementations.Persistance.FilteringRulesConverterToFilter<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.Parameter>.ConstructFilter((EvmeVik.CommonControls.Filtering.Implementations.Persistance.IFilters) nailersRule.NailingConfig.GetFilteringRulesForLayer(sheathingLayerNumber), this.AvailableNailersFilters.ToList<EvmeVik.Common.Filtering.Interfaces.IFilterBy<Element, Autodesk.Revit.DB.Parameter, object>>());
                    }
                }
            }
            catch
            {
                //ok 
            }

            // Every path that does not build a filter, including exceptions, returns an
            // EmptyFilter, so callers never receive null.
            return new EmptyFilter<Element>();
        }
    }
}
