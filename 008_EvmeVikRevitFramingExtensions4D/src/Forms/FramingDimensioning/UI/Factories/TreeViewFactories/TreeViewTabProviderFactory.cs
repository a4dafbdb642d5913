/*
 * Builds the tab view models for a measure-rule settings tree. Each rule gets a common-settings
 * tab, an optional text-note tab, one tab per measure detail and a nearest-element tab. The
 * constructor stores the repositories and creates one shared MeasureRuleViewModel whose detail
 * view models back every single-rule tab set, so repeated single-rule calls reuse the same
 * instances. For several rules, that shared model keeps at least ten inner view models, and each
 * rule gets its own nested tab group bound to one of them. GetName chooses tab titles from static
 * localized maps and writes them back onto the rule's details.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.DataRepositories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.FactoryModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TextNotes;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using Prism.Events;
using Ac.Mui;
namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.TreeViewFactories
{
	public class TreeViewTabProviderFactory : IFactory<IEnumerable<ITreeViewTabProvider>, MeasureRule>
	{
		/// <summary>
		/// Holds one rule's tab list in multi-rule mode and also exposes a header color. This lets
		/// the nested group reflect its child tabs' colors and notify bindings when the color
		/// changes.
		/// </summary>
		public class NestedTreeViewTabModel : List<TreeViewTabViewModel>, INotifyPropertyChanged
		{
			private CustomTabControlHeaderColor _customTabHeaderColor;

			public CustomTabControlHeaderColor CustomTabHeaderColor
			{
				get
				{
					return _customTabHeaderColor;
				}
				set
				{
					_customTabHeaderColor = value;
					OnPropertyChanged("CustomTabHeaderColor");
				}
			}

			/// <summary>
			/// Scans the tabs in order and takes the first non-White header color found on a
			/// measure-details or nearest-details tab; other tab kinds, such as common settings,
			/// are skipped. If no tab differs, the color resets to White. Example: tabs [common,
			/// horizontal=White, vertical=Red, nearest=Blue] give Red, because the loop stops at
			/// the first match.
			/// </summary>
			public void MeasureSettingChanged(bool measure)
			{
				try
				{
					CustomTabControlHeaderColor customTabHeaderColor = CustomTabControlHeaderColor.White;
					foreach (TreeViewTabViewModel item in this)
					{
						if (item.Data is MeasureDetailsViewModel measureDetailsViewModel)
						{
							if (measureDetailsViewModel.CustomTabHeaderColor != CustomTabControlHeaderColor.White)
							{
								customTabHeaderColor = measureDetailsViewModel.CustomTabHeaderColor;
								break;
							}
						}
						else if (item.Data is NearestMeasureDetailsViewModel nearestMeasureDetailsViewModel && nearestMeasureDetailsViewModel.CustomTabHeaderColor != CustomTabControlHeaderColor.White)
						{
							customTabHeaderColor = nearestMeasureDetailsViewModel.CustomTabHeaderColor;
							break;
						}
					}
					CustomTabHeaderColor = customTabHeaderColor;
				}
				catch
				{
				}
				// Raised again outside the try, so listeners are still notified when the scan
				// throws and the setter never runs.
				OnPropertyChanged("CustomTabHeaderColor");
			}

			public event PropertyChangedEventHandler PropertyChanged;

			/// <summary>
			/// Callers pass the property name explicitly. The CallerMemberName default applies only
			/// to calls that omit it.
			/// </summary>
			public void OnPropertyChanged([CallerMemberName] string propertyName = null)
			{
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The static constructor builds these name maps once, and every instance shares them;
		/// GetName picks among them.
		/// </summary>
		private static IDictionary<ElementViewType, string> _tabNamesMap;

		/// <summary>
		/// Holds labels only for Horizontal, Section and NearestElement, so a lookup here for any
		/// other view type throws KeyNotFoundException.
		/// </summary>
		private static IDictionary<ElementViewType, string> _tabNamesMapPart;

		/// <summary>
		/// Single label used for the Section tab of point-based or single-detail rules.
		/// </summary>
		private static string _tabNamesMapElementsInView;

		private static IDictionary<ElementViewType, string> _pointBaseDetailsTabNamesMap;

		private readonly IGetRepositoryWithMaybe<DisplayModel> _dimensionTypesRepository;

		private readonly IGetRepositoryWithMaybe<DisplayModel> _tagTypesRepository;

		private readonly IGetRepositoryWithMaybe<DisplayModel> _textNotesTypesRepository;

		private readonly IGetRepositoryWithCategory<DisplayModel> _textNoteParametersRepository;

		private readonly IGetRepositoryWithMaybe<DisplayModel> _filtersRepository;

		private readonly IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> _availableParameterFiltersRepository;

		private readonly IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> _dimensionGroupRepository;

		private IFactory<MeasureRuleViewModel, StandardViewModelFactoryModel> _measureRuleViewModelFactory;

		/// <summary>
		/// Maps the five measurable view types to the shared model's detail view models for the
		/// single-rule path. NearestElement has no entry; the separate nearest tab handles it.
		/// </summary>
		private IDictionary<ElementViewType, MeasureDetailsViewModel> _viewTypeToViewModelMap;

		private NearestMeasureDetailsViewModel _nearMeasureViewModel;

		private TreeViewTabViewModel[] _treeViewTabViewModels;

		private readonly IEventAggregator _eventAggregator;

		/// <summary>
		/// Created once in Initialize and reused by every Create call. In multi-rule mode, its
		/// InnerMeasureRules list supplies one view model per rule.
		/// </summary>
		private MeasureRuleViewModel _measureRuleViewModel;

		private readonly bool _displayTextNoteSettings;

		static TreeViewTabProviderFactory()
		{
			InitializeStatic();
		}

		/// <summary>
		/// Fields are assigned before Initialize runs, because the view models it creates are built
		/// from these repositories. The displayTextNoteSettings flag both hides the text-note tab
		/// and is passed into each detail view model.
		/// </summary>
		public TreeViewTabProviderFactory(IDimensionTypesRepository dimensionTypesRepository, IDimensionTypesRepository tagTypesRepository, IGetRepositoryWithMaybe<DisplayModel> filtersRepository, IGetRepositoryWithCategory<IFilterBy<Element, Parameter, object>> availableParameterFiltersRepository, IGetRepositoryWithCategoryAndId<DisplayModel<HashSet<int>>> dimensionGroupRepository, IEventAggregator eventAggregator, IGetRepositoryWithMaybe<DisplayModel> textNotesTypesRepository, IGetRepositoryWithCategory<DisplayModel> textNoteParametersRepository, bool displayTextNoteSettings = true)
		{
			_displayTextNoteSettings = displayTextNoteSettings;
			_dimensionTypesRepository = dimensionTypesRepository;
			_tagTypesRepository = tagTypesRepository;
			_textNotesTypesRepository = textNotesTypesRepository;
			_dimensionGroupRepository = dimensionGroupRepository;
			_filtersRepository = filtersRepository;
			_availableParameterFiltersRepository = availableParameterFiltersRepository;
			_eventAggregator = eventAggregator;
			_textNoteParametersRepository = textNoteParametersRepository;
			Initialize();
		}

		public IEnumerable<ITreeViewTabProvider> Create(MeasureRule helper)
		{
			return CreateTabProviders(helper);
		}

		/// <summary>
		/// A single rule takes the flat single-rule path with no nested wrapper. Zero or several
		/// rules take the nested path, where zero yields an empty list. Count() enumerates the
		/// sequence, and it is enumerated again afterwards.
		/// </summary>
		public IEnumerable<ITreeViewTabProvider> Create(IEnumerable<MeasureRule> rules)
		{
			if (rules.Count() == 1)
			{
				MeasureRule helper = rules.FirstOrDefault();
				return CreateTabProviders(helper);
			}
			return CreateTabProviders(rules);
		}

		private IEnumerable<TreeViewTabViewModel> CreateTabProviders(MeasureRule rule)
		{
			return CreateNonNestedRuleTabProviders(rule);
		}

		/// <summary>
		/// Pairs each rule with an inner view model of the shared model and wraps that rule's tabs
		/// in a nested group tab.
		/// </summary>
		public IEnumerable<TreeViewTabViewModel> CreateTabProviders(IEnumerable<MeasureRule> rules)
		{
			List<TreeViewTabViewModel> list = new List<TreeViewTabViewModel>();
			if (_measureRuleViewModel.InnerMeasureRules == null)
			{
				_measureRuleViewModel.InnerMeasureRules = new List<MeasureRuleViewModel>();
			}
			if (_measureRuleViewModel.InnerMeasureRules.Count < 10)
			{
				// Example: with 4 existing entries, the loop adds indexes 4 through 9, leaving
				// ten. A list that already holds ten or more is left as is, so earlier inner
				// settings persist between calls.
				for (int i = _measureRuleViewModel.InnerMeasureRules.Count; i < 10; i++)
				{
					// Each padded entry gets its own fresh set of detail view models and is marked
					// isMultiRuleMode, unlike the shared single-rule model.
					_measureRuleViewModel.InnerMeasureRules.Add(new MeasureRuleViewModel(new CommonMeasureDetailsViewModel(new GroupingViewModel(), new FilteringViewModel(_filtersRepository), _dimensionTypesRepository, _eventAggregator), new MainTextNoteSettingsViewModel(_textNotesTypesRepository), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new NearestMeasureDetailsViewModel(_dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), _dimensionGroupRepository, _availableParameterFiltersRepository, _eventAggregator, isMultiRuleMode: true));
				}
			}
			int num = 0;
			foreach (MeasureRule rule in rules)
			{
				// The rule at position n binds to InnerMeasureRules[n], so each rule's tabs edit
				// separate view models.
				IEnumerable<TreeViewTabViewModel> tabs = CreateNonNestedRuleTabProviders(rule, _measureRuleViewModel.InnerMeasureRules[num], isFromNested: true);
				// Titles are one-based with a leading space; for example, the third rule becomes "
				// Dimension 3". TAG and Rule let consumers identify the wrapper tab and the rule
				// it belongs to.
				list.Add(new TreeViewTabViewModel(tabs, " Dimension " + (num + 1))
				{
					TAG = "DimensionsTabsInTab",
					Rule = rule
				});
				num++;
			}
			return list;
		}

		/// <summary>
		/// Builds the single-rule tab set on the shared model, so tabs produced by different calls
		/// point to the same view model instances. Tab order is common settings, then text notes if
		/// enabled, then one tab per measure detail in the rule's order, then the nearest tab.
		/// </summary>
		private IEnumerable<TreeViewTabViewModel> CreateNonNestedRuleTabProviders(MeasureRule rule, bool isFromNested = false)
		{
			List<TreeViewTabViewModel> list = new List<TreeViewTabViewModel>();
			list = new List<TreeViewTabViewModel>
			{
				new TreeViewTabViewModel(_measureRuleViewModel.CommonDetailsViewModel, Localization.GetString("labelCommonSettings", "Common Settings."))
				{
					TAG = "MeasureRuleDetailsView"
				}
			};
			if (_displayTextNoteSettings)
			{
				list.Add(new TreeViewTabViewModel(_measureRuleViewModel.TextNoteSettingsViewModel, Localization.GetString("labelTextNoteSettings", "Text Note Settings."))
				{
					TAG = "TextNotesMainView"
				});
			}
			foreach (MeasureDetails measureDetail in rule.MeasureDetails)
			{
				// A detail whose ViewType is not one of the five mapped types throws
				// KeyNotFoundException here.
				TreeViewTabViewModel item = new TreeViewTabViewModel(_viewTypeToViewModelMap[measureDetail.ViewType], GetName(rule, measureDetail.ViewType))
				{
					TAG = "MeasureDetailsView"
				};
				// The generated tab title is copied back onto the rule's detail, so building tabs
				// changes the rule that was passed in.
				measureDetail.Name = item.DisplayName;
				list.Add(item);
			}
			list.Add(GetNearTab(rule, _measureRuleViewModel.NearestViewModel));
			return list;
		}

		private TreeViewTabViewModel GetNearTab(MeasureRule rule, NearestMeasureDetailsViewModel vm)
		{
			// The title comes from GetName using the nearest details' view type. As with the
			// detail tabs, it is written back onto the rule.
			TreeViewTabViewModel treeViewTabViewModel = new TreeViewTabViewModel(vm, GetName(rule, rule.MeasureNearDetails.ViewType))
			{
				TAG = "MeasureNearDetailsView"
			};
			rule.MeasureNearDetails.Name = treeViewTabViewModel.DisplayName;
			return treeViewTabViewModel;
		}

		/// <summary>
		/// Uses the same tab layout as the single-rule overload. The difference is that it looks up
		/// the given inner view model's detail view models through a local dictionary instead of
		/// the shared map.
		/// </summary>
		private NestedTreeViewTabModel CreateNonNestedRuleTabProviders(MeasureRule rule, MeasureRuleViewModel vm, bool isFromNested = false)
		{
			NestedTreeViewTabModel nestedTreeViewTabModel = new NestedTreeViewTabModel
			{
				new TreeViewTabViewModel(vm.CommonDetailsViewModel, Localization.GetString("labelCommonSettings", "Common Settings."))
				{
					TAG = "MeasureRuleDetailsView"
				}
			};
			if (_displayTextNoteSettings)
			{
				nestedTreeViewTabModel.Add(new TreeViewTabViewModel(vm.TextNoteSettingsViewModel, Localization.GetString("labelTextNoteSettings", "Text Note Settings."))
				{
					TAG = "TextNotesMainView"
				});
			}
			Dictionary<ElementViewType, MeasureDetailsViewModel> dictionary = new Dictionary<ElementViewType, MeasureDetailsViewModel>
			{
				{
					ElementViewType.Horizontal,
					vm.HorizontalViewModel
				},
				{
					ElementViewType.Vertical,
					vm.VerticalViewModel
				},
				{
					ElementViewType.Section,
					vm.SectionViewModel
				},
				{
					ElementViewType.Diagonal,
					vm.DiagonalViewModel
				},
				{
					ElementViewType.ParallelSection,
					vm.ParallelSectionViewModel
				}
			};
			foreach (MeasureDetails measureDetail in rule.MeasureDetails)
			{
				TreeViewTabViewModel item = new TreeViewTabViewModel(dictionary[measureDetail.ViewType], GetName(rule, measureDetail.ViewType))
				{
					TAG = "MeasureDetailsView"
				};
				measureDetail.Name = item.DisplayName;
				nestedTreeViewTabModel.Add(item);
			}
			nestedTreeViewTabModel.Add(GetNearTab(rule, vm.NearestViewModel));
			// Computes the group's initial header color from its child tabs once all of them have
			// been added.
			nestedTreeViewTabModel.MeasureSettingChanged(measure: true);
			return nestedTreeViewTabModel;
		}

		/// <summary>
		/// Checks run in order, and the first match wins. A non-point-based rule with several
		/// details always uses the standard map before the category check is reached. Example: a
		/// non-point-based rule with DetailsCount 1, another category and IsPointBaseDetails false
		/// gets the elements-in-view label for Section. For Horizontal, the same rule falls through
		/// to the standard map.
		/// </summary>
		public static string GetName(IRuleTaggingMeasure rule, ElementViewType viewType)
		{
			if (!rule.IsPointBased && rule.DetailsCount > 1)
			{
				return _tabNamesMap[viewType];
			}
			// Rules of this category use the reduced part map, which has no Vertical, Diagonal or
			// ParallelSection entries.
			if (rule.Category == -2000269)
			{
				return _tabNamesMapPart[viewType];
			}
			if (rule.IsPointBaseDetails())
			{
				return _pointBaseDetailsTabNamesMap[viewType];
			}
			// Only the Section tab is renamed here; other view types fall through to the standard
			// map.
			if ((rule.IsPointBased || rule.DetailsCount == 1) && viewType == ElementViewType.Section)
			{
				return _tabNamesMapElementsInView;
			}
			return _tabNamesMap[viewType];
		}

		private void Initialize()
		{
			// Builds the single-rule model: one set of five detail view models plus the nearest
			// one, created with isMultiRuleMode false.
			_measureRuleViewModel = new MeasureRuleViewModel(new CommonMeasureDetailsViewModel(new GroupingViewModel(), new FilteringViewModel(_filtersRepository), _dimensionTypesRepository, _eventAggregator), new MainTextNoteSettingsViewModel(_textNotesTypesRepository), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new MeasureDetailsViewModel(new GroupingViewModel(), _dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), new NearestMeasureDetailsViewModel(_dimensionTypesRepository, _tagTypesRepository, _textNoteParametersRepository, _displayTextNoteSettings), _dimensionGroupRepository, _availableParameterFiltersRepository, _eventAggregator, isMultiRuleMode: false);
			Initalize(_measureRuleViewModel);
		}

		/// <summary>
		/// Builds the view-type map and the nearest reference from the given model. This must run
		/// before any single-rule Create, because that path looks up detail tabs in this map.
		/// </summary>
		private void Initalize(MeasureRuleViewModel vm)
		{
			_viewTypeToViewModelMap = new Dictionary<ElementViewType, MeasureDetailsViewModel>
			{
				{
					ElementViewType.Horizontal,
					vm.HorizontalViewModel
				},
				{
					ElementViewType.Vertical,
					vm.VerticalViewModel
				},
				{
					ElementViewType.Section,
					vm.SectionViewModel
				},
				{
					ElementViewType.Diagonal,
					vm.DiagonalViewModel
				},
				{
					ElementViewType.ParallelSection,
					vm.ParallelSectionViewModel
				}
			};
			_nearMeasureViewModel = vm.NearestViewModel;
		}

		/// <summary>
		/// In all three dictionaries, the NearestElement label is a fixed literal rather than a
		/// localized lookup.
		/// </summary>
		private static void InitializeStatic()
		{
			_tabNamesMap = new Dictionary<ElementViewType, string>
			{
				{
					ElementViewType.Horizontal,
					Localization.GetString("labelHorizontalElements", "Horizontal Elements.")
				},
				{
					ElementViewType.Vertical,
					Localization.GetString("labelVerticalElements", "Vertical Elements.")
				},
				{
					ElementViewType.Section,
					Localization.GetString("labelElementSections", "Element Sections.")
				},
				{
					ElementViewType.Diagonal,
					Localization.GetString("labelDiagonalElements", "Diagonal Elements.")
				},
				{
					ElementViewType.ParallelSection,
					Localization.GetString("labelParallelInView", "Parallel in View.")
				},
				{
					ElementViewType.NearestElement,
					"To Nearest Element"
				}
			};
			_pointBaseDetailsTabNamesMap = new Dictionary<ElementViewType, string>
			{
				{
					ElementViewType.Horizontal,
					Localization.GetString("labelOnVerticalSideFaces", "On Vertical Side Faces.")
				},
				{
					ElementViewType.Vertical,
					Localization.GetString("labelOnHorizontalSideFaces", "On Horizontal Side Faces.")
				},
				{
					ElementViewType.Diagonal,
					Localization.GetString("labelOnDiagonalSideFaces", "On Diagonal Side Faces.")
				},
				{
					ElementViewType.Section,
					Localization.GetString("labelOnFrontFaces", "On Front Faces.")
				},
				{
					ElementViewType.ParallelSection,
					Localization.GetString("labelParallelInView", "Parallel in View.")
				},
				{
					ElementViewType.NearestElement,
					"To Nearest Element"
				}
			};
			_tabNamesMapPart = new Dictionary<ElementViewType, string>
			{
				{
					ElementViewType.Horizontal,
					Localization.GetString("labelFrontView")
				},
				{
					ElementViewType.Section,
					Localization.GetString("labelSectionView")
				},
				{
					ElementViewType.NearestElement,
					"To Nearest Element"
				}
			};
			_tabNamesMapElementsInView = Localization.GetString("labelElementsInView");
		}
	}
}
