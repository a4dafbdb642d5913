/*
 * Builds, in one pass, the object graph the smart dimensioning features use: messaging, settings
 * and configuration repositories, extensible storage schema providers, per-view entity
 * repositories, measuring and dimensioning services and the tree view tab factory. The constructor
 * stores the Revit application and the two folder paths, then InitializeItems creates each item in
 * dependency order, feeding earlier fields into later constructors. Every item is exposed as a
 * public field so callers such as the composite root can take what they need. Much of the graph
 * reads the active UI document during construction, so one must be open.
 */
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Providers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.Common.Messaging;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;
using EvmeVik.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DecoratingRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.TreeViewFactories;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Providers;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using EvmeVik.Utilities.AppDomainUtils;
using Prism.Events;
using System.IO;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Model;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Repository.Repositories.Interfaces;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using EvmeVik.Revit.Extentions.Utilities;
using Autodesk.Revit.DB.Structure;
using EvmeVik.WorkshopDrawings.TextNote;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Provider for all the core items used for the smart dimensions. This is mostly build by hand, that is to say not automatically
    /// </summary>
    public class ItemsProvider
    {
        /// <summary>
        /// Folder that settings are read from; it is wrapped in SettingsLocationProvider and also
        /// passed to ConfigurationPathConfigProvider.
        /// </summary>
        private readonly string _settingsLocation;
        /// <summary>
        /// Base folder for configurations; ConfigurationPathConfigProvider and
        /// ConfigurationPathProvider derive the actual configuration location from it.
        /// </summary>
        private readonly string _configurationLocation;
        public IMessenger Messenger;
        public IEventAggregator EventAggregator;

        public ElementPicker ElementPicker;

        public IProvider<string> SettingsLocationProvider;
        public IProvider<string> ConfigurationsLocationProvider;
        public IProvider<ConfigurationPathConfig> ConfigurationPathsProvider;

        public ConfigurationFileRepository<AppSettings> AppSettingsRepository;

        public DimensionSchemaProvider SchemaProvider;
        public TextNoteSchemaProvider TextNoteSchemaProvider;
        public TagsSchemaProvider TagSchemaProvider;
        public ActiveViewProvider ViewProvider;
        public QuickProvider<Document> DocumentProvider;
        public LastConfigurationInfoProvider LastConfigProvider;
        public DocumentSharedParameterProvider SharedParameterProvider;

        public SmartDimensionsAvailableParametersProvider ParametersProvider;
        public MeasureGroupRepository MeasureGroupRepository;
        public ConfigurationFileRepository<MeasureConfiguration> MeasureConfigRepository;
        public FiltersRepository FiltersRepository;
        public AvailableParameterFiltersRepository AvailableParameterFiltersRepository;
        public DimensionGroupEntityRepository DimensionGroupRepository;
        public TextNotesGroupEntityRepository TextNoteGroupEntityRepository;
        public TagEntityRepository TagEntityRepository;
        public DimensionTypesRepository DimensionTypeRepository;
        public TagTypesRepository TagTypeRepository;
        public TextNoteTypesRepository TextNoteTypesRepository;
        public TextNoteParameterRepository TextNoteParameterRepository;

        public ElementMeasureBuilderByConfigurationFactory ElementMeasureBuilderByConfigFactory;
        public FileRepository AvailableConfigurationRepository;
        public ElementMeasurerGeneric ElementMeasurerGeneric;
        public IMeasurer Measurer;
        public IDimensioner Dimensioner;
        public TreeViewTabProviderFactory TreeViewTabProviderFactory;
        public MeasureConfigCollectionProviderById MeasureConfigCollectionProvider;
        public ConfigurationFileRepository<ElementMeasureRule> ElementMeasureConfigRepository;
        public IProvider<ElementMeasureRule> ElementMeasureConfigProvider;
        private UIApplication _uiApp;

        /// <summary>
        /// <inheritdoc cref="ItemsProvider"/>
        /// </summary>
        public ItemsProvider(UIApplication uiApp) : this(uiApp,
            ApplicationData.GetApplicationDataAndToolFolder(), Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), "Configurations"))
        {
        }

        /// <summary>
        /// <inheritdoc cref="ItemsProvider"/>
        /// </summary>
        public ItemsProvider(UIApplication uiApp, string settingsLocation, string configurationLocation,
            bool displayTextNoteSettings = true)
        {
            _uiApp = uiApp;
            _settingsLocation = settingsLocation;
            _configurationLocation = configurationLocation;

            // Must run after the three fields above are assigned, because InitializeItems reads
            // _uiApp and both paths.
            InitializeItems(displayTextNoteSettings);
        }

        /// <summary>
        /// Replacing the application here does not rebuild anything: every item was already built
        /// from the value held at construction.
        /// </summary>
        public UIApplication UiApp { get => _uiApp; set => _uiApp = value; }

        /// <summary>
        /// Order matters, since each item is created after the items it receives; for example
        /// LastConfigProvider needs AppSettingsRepository, which needs SettingsLocationProvider.
        /// Reading _uiApp.ActiveUIDocument.Document throws a NullReferenceException when no
        /// document is active.
        /// </summary>
        private void InitializeItems(bool displayTextNoteSettings = true)
        {
            Messenger = new DefaultMessenger();
            EventAggregator = new EventAggregator();

            ElementPicker = new ElementPicker(_uiApp.ActiveUIDocument);

            SettingsLocationProvider = new QuickProvider<string>(_settingsLocation);

            // The path config is built from both folders; ConfigurationsLocationProvider below
            // combines it with the document's display unit system to give the folder
            // configurations are loaded from.
            ConfigurationPathsProvider = new CachedProvider<ConfigurationPathConfig>(
                new ConfigurationPathConfigProvider(_configurationLocation, _settingsLocation));

            ConfigurationsLocationProvider = new ConfigurationPathProvider(ConfigurationPathsProvider,
                _uiApp.ActiveUIDocument.Document.DisplayUnitSystem);

            // App settings are stored under the settings folder, while element measure rules and
            // available configurations use the configurations location.
            AppSettingsRepository = new ConfigurationFileRepository<AppSettings>(SettingsLocationProvider);

            // Lists the files found at the configurations location, given the .xml extension.
            AvailableConfigurationRepository = new FileRepository(ConfigurationsLocationProvider, ".xml");

            // Each schema factory gets its own name, so dimension, text note and tag data are kept
            // under separate extensible storage schemas.
            SchemaProvider = new DimensionSchemaProvider(new SchemaFactory("DimensionRepository"));
            TextNoteSchemaProvider = new TextNoteSchemaProvider(new SchemaFactory("TextNoteRepository"));
            TagSchemaProvider = new TagsSchemaProvider(new SchemaFactory("TagRepository"));

            ViewProvider = new ActiveViewProvider(_uiApp.ActiveUIDocument);

            DocumentProvider = new QuickProvider<Document>(_uiApp.ActiveUIDocument.Document);

            // Reads the last used configuration from the app settings repository;
            // MeasureConfigCollectionProvider at the end is built on it.
            LastConfigProvider = new LastConfigurationInfoProvider(AppSettingsRepository);

            SharedParameterProvider = new DocumentSharedParameterProvider(DocumentProvider);
            ParametersProvider = SmartDimensionsAvailableParametersProvider.Create(_uiApp.ActiveUIDocument.Document,
                SharedParameterProvider);

            MeasureGroupRepository = new MeasureGroupRepository(ParametersProvider);

            // Unlike most repositories here, this one receives the path and document returned now
            // by Provide(), not the providers themselves.
            MeasureConfigRepository = new SmartDimensionConfigurationRepository(
                ConfigurationsLocationProvider.Provide(), DocumentProvider.Provide());
            ElementMeasureConfigRepository = new ConfigurationFileRepository<ElementMeasureRule>(ConfigurationsLocationProvider);
            // Element measure rules are exposed through a provider built on the repository just
            // created, which reads the same configurations location.
            ElementMeasureConfigProvider = new ElementMeasureRuleByConfigProvider(ElementMeasureConfigRepository);
            
            FiltersRepository = new FiltersRepository();

            AvailableParameterFiltersRepository = new AvailableParameterFiltersRepository(ParametersProvider, DocumentProvider.Provide());

            // The three entity repositories work against the active view and identify each group
            // by its ID property.
            DimensionGroupRepository = new DimensionGroupEntityRepository(ViewProvider,
                SchemaProvider, dg => dg.ID);

            TextNoteGroupEntityRepository = new TextNotesGroupEntityRepository(ViewProvider,
                TextNoteSchemaProvider, dg => dg.ID);

            TagEntityRepository = new TagEntityRepository(ViewProvider,
                TagSchemaProvider, dg => dg.ID);

            DimensionTypeRepository = new DimensionTypesRepository(DocumentProvider);
            TagTypeRepository = new TagTypesRepository(DocumentProvider);
            TextNoteTypesRepository = new TextNoteTypesRepository(DocumentProvider.Provide());

            TextNoteParameterRepository = new TextNoteParameterRepository(AvailableParameterFiltersRepository);

            ElementMeasureBuilderByConfigFactory = new ElementMeasureBuilderByConfigurationFactory(
                MeasureGroupRepository,
                FiltersRepository,
                AvailableParameterFiltersRepository, DocumentProvider, ViewProvider);
            
            // The Measurer is given the view returned at this moment, not ViewProvider itself.
            Measurer = new Measurer(ViewProvider.Provide());

            Document temp = DocumentProvider.Provide();
            Autodesk.Revit.Creation.Document doc = null;

            // Any exception while reading Create is swallowed and doc stays null, so the
            // Dimensioner is then built with null.
            try
            {
                doc = temp.Create;
            }
            catch
            {
                //ignored
            }

            Dimensioner = new Dimensioner(doc);

            ElementMeasurerGeneric = new ElementMeasurerGeneric(Measurer, Dimensioner, ViewProvider,
                DocumentProvider);

            // Wraps FiltersRepository so the tree view sees plain DisplayModel items: an entry
            // with Id 5 and Name "Studs" becomes DisplayModel(5, "Studs"), and the key selector
            // given to the cached repository is that Id.
            var cachedFilterRepository = new CachedGetRepository<DisplayModel>(
                new CastRepository<DisplayModel<IFilterProvider>,
                    DisplayModel>(FiltersRepository, m => new DisplayModel(m.Id, m.Name)),
                m => m.Id);
            
            // displayTextNoteSettings is handed on unchanged from the constructor argument, which
            // is true by default.
            TreeViewTabProviderFactory = new TreeViewTabProviderFactory(DimensionTypeRepository,
                TagTypeRepository, cachedFilterRepository, AvailableParameterFiltersRepository,
                MeasureGroupRepository, EventAggregator, TextNoteTypesRepository, TextNoteParameterRepository,
                displayTextNoteSettings);

            MeasureConfigCollectionProvider = new MeasureConfigCollectionProviderById(LastConfigProvider);
        }
    }
}
