/*
 * Holds the state a framing-settings window works with: a Prism event aggregator private to each
 * instance, a tree-node view model preset for wood wall frames, two refresh callbacks, and get/set
 * accessors for the frame, additional-element data, view models, configuration controller and
 * mode. The private constructor records only the frame host type and the types filter. Everything
 * else keeps its field default until a property setter replaces it. The accessors pass values
 * straight through, with no validation and no change notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvmeVik.CommonControls.Dialogs.Controls;
using EvmeVik.CommonControls.Dialogs.Models;
using EvmeVik.CommonControls.Extentions;
using EvmeVik.CommonControls.Filtering.Basic;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.CommonControls.Filtering.UIFilters;
using EvmeVik.CommonControls.Misc;
using EvmeVik.Revit.FramingExtensions4D.Classes.CommonExceptions;
using EvmeVik.Revit.FramingExtensions4D.Classes.CommonObservables;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Vertical;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.BearingCollection;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Framing;
using EvmeVik.Revit.FramingExtensions4D.Forms.BearingCollection.ViewModels.PageSettings_4_2.CommonStyle.EnclosureStyle;
using EvmeVik.Revit.FramingExtensions4D.Forms.ExecuteRoutedCommands.Commands;
using EvmeVik.Revit.FramingExtensions4D.Forms.GlobalSettingsDataContext;
using EvmeVik.Revit.FramingExtensions4D.Forms.ViewModels.FittedPanels;
using EvmeVik.Revit.FramingExtensions4D.Forms.ViewModels.SpecialTypeViewModel;
using EvmeVik.Revit.WPFStyles.Loader;
using Autodesk.Revit.DB.Structure;
using Prism.Events;

using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    public partial class DefaultFrameInfoWPF
    {
        /// <summary>
        /// Each instance creates its own aggregator, so events published through it reach only
        /// subscribers registered on this instance, not a bus shared across the application.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = new EventAggregator();
        /// <summary>
        /// Starts as a wall frame in wood whatever frame type the constructor receives; the
        /// TreeInfo setter can replace it.
        /// </summary>
        private TreeNodesInfoVM treeInfo = new TreeNodesInfoVM(FrameHostType.WallFrame, StructuralMaterialType.Wood);
        /// <summary>
        /// Defaults to an empty lambda so callers can invoke it without a null check; assigning a
        /// new delegate replaces the old one rather than adding to it.
        /// </summary>
        public System.Action RefreshStandardNoggingManagers = () => { };
        public System.Action RefreshVerticalNoggingManagers = () => { };

        /// <summary>
        /// Private, so instances can only be created by code inside this class; it leaves the tree
        /// view model at the wall-frame and wood preset.
        /// </summary>
        private DefaultFrameInfoWPF(FrameHostType ft, TypesFilter typesFilter)
        {
            _typesFilter = typesFilter;
            _frameType = ft;
        }

        //--------------------------------------------------------------------------------
        public TreeNodesInfoVM TreeInfo { get => treeInfo; set => treeInfo = value; }
        /// <summary>
        /// The setter swaps the whole collection reference and raises no notification, so bindings
        /// to the old collection are not told of the change.
        /// </summary>
        public ObservableCollectionEx<NameIRuleParameterProviderExtended> TreeTabs
        {
            get => treeTabs;
            set => this.treeTabs = value;
        }



        //--------------------------------------------------------------------------------
        public IMultiConfigController FormMultiConfigController { get => _formMultiConfigController; set => _formMultiConfigController = value; }

        public CommonFramingSettingsVM CommonSettingsVm
        {
            get => commonSettingsVM;
            set => commonSettingsVM = value;
        }

        public NoggingBlockVm HorAdditionalElementInfoVm
        {
            get => _horAdditionalElementInfoVM;
            set => _horAdditionalElementInfoVM = value;
        }


        //--------------------------------------------------------------------------------
        public TotalFrame Frame { get => _frame; set => _frame = value; }
        public AdditionalElementCreateData AdditionlElementInfo { get => _additionlElementInfo;
            set => _additionlElementInfo = value;
        }
        /// <summary>
        /// A bare int with no range check in this accessor.
        /// </summary>
        public int Mode { get => _mode; set => _mode = value; }
        public VerAdditionalElementVM VerAdditionalElementInfoVm { get => _verAdditionalElementInfoVM; set => _verAdditionalElementInfoVM = value; }
        public AdditionalVerticalInfo AdditionlVertElementInfo { get => _additionlVertElementInfo; set => _additionlVertElementInfo = value; }
    }
}
