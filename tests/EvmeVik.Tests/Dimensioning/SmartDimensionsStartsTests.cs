/*
 * Runs the smart dimension command starts (update, delete and dimension element) and parts of the
 * configuration view models against a two-beam plan model loaded from XML in a per-test temp
 * folder. The constructor builds an ItemsProvider partly through reflection and installs it as the
 * external provider factory, so starts that ask the factory get this same instance. Dispose unsets
 * the factory and deletes the folder. DimensionBeams saves a configuration, measures both beams
 * inside a transaction and persists the resulting dimension group, which gives the starts
 * something to update or delete. Pick queues element ids for the picks that starts make.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.Plugin.Providers;
using EvmeVik.Revit.FramingDimensioning.Plugin.Starts;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Providers;
using EvmeVik.Revit.FramingDimensioning.Common.Executors;
using EvmeVik.Revit.FramingDimensioning.Plugin.Applications;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using Xunit;

namespace EvmeVik.Tests.Dimensioning
{
    /// <summary>
    /// The starts pick through the stand-in's one queue of picks, so they run apart from other
    /// tests.
    /// </summary>
    [CollectionDefinition(nameof(PicksCollection), DisableParallelization = true)]
    public class PicksCollection
    {
    }

    /// <summary>
    /// The smart dimension commands' starts on a plan of two beams, with the services built as the
    /// plug-in builds them (settings and configurations in a folder of the test).
    /// </summary>
    [Collection(nameof(PicksCollection))]
    public class SmartDimensionsStartsTests : IDisposable
    {
        /// <summary>
        /// Two framing beams of length 10, at y=0 and y=5, in an active floor plan. The single
        /// DimensionType, id 2, is the one the element configuration test expects to be chosen.
        /// </summary>
        private const string Model = @"<model title='Dimensions'>
  <element class='View' id='1' name='Plan' category='OST_Views' viewType='FloorPlan' active='true' />
  <element class='DimensionType' id='2' name='Linear' />
  <element class='FamilyInstance' id='10' name='Beam' category='OST_StructuralFraming'>
    <curve from='0 0 0' to='10 0 0' /><box min='0 -0.5 0' max='10 0.5 1' />
  </element>
  <element class='FamilyInstance' id='11' name='Beam' category='OST_StructuralFraming'>
    <curve from='0 5 0' to='10 5 0' /><box min='0 4.5 0' max='10 5.5 1' />
  </element>
</model>";

        /// <summary>
        /// A unique folder per test instance, holding the model file, the settings and the
        /// Configurations subfolder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly UIApplication _uiApp;
        /// <summary>
        /// Built in the constructor and shared by the helpers and, through the factory hook, by the
        /// starts themselves.
        /// </summary>
        private readonly ItemsProvider _items;

        public SmartDimensionsStartsTests()
        {
            // The Configurations subfolder is passed to the provider as its configuration folder,
            // and the shared-folder test uses it again.
            Directory.CreateDirectory(Path.Combine(_folder, "Configurations"));
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
            _uiApp = new UIDocument(_doc).Application;
            // Mono has no WPF: the provider's constructor builds its services in order and stops at
            // the configuration tree's tabs, built after all that the starts use.
            _items = (ItemsProvider)FormatterServices.GetUninitializedObject(typeof(ItemsProvider));
            // The constructor is invoked on the instance that already exists, so any services it
            // assigned before throwing stay set on _items. Only a TypeLoadException is swallowed;
            // any other failure still fails the test.
            try
            {
                typeof(ItemsProvider).GetConstructor(new[] { typeof(UIApplication), typeof(string), typeof(string), typeof(bool) })
                    .Invoke(_items, new object[] { _uiApp, _folder, Path.Combine(_folder, "Configurations"), true });
            }
            catch (TargetInvocationException e) when (e.InnerException is TypeLoadException)
            {
            }
            // The factory hook is static, so every start that goes through ItemsProviderFactory
            // now gets this provider instead of building its own.
            ItemsProviderFactory.ExternalItemsProviderFactory = app => _items;
        }

        public void Dispose()
        {
            // Reset before the folder is deleted, so later tests never receive this test's
            // provider pointing at a folder that no longer exists.
            ItemsProviderFactory.ExternalItemsProviderFactory = null;
            Directory.Delete(_folder, true);
        }

        /// <summary>What DimensionElements does with the configuration chosen in its dialog.</summary>
        private IList<Dimension> DimensionBeams(MeasureConfiguration config)
        {
            // Saved first so the configuration sits in the repository the starts read from; the
            // update test later saves a changed copy under the same configuration.
            _items.MeasureConfigRepository.Save(config);
            // The using declaration disposes the transaction when the method returns, which is
            // after the Commit.
            using var transaction = new Transaction(_doc, "main");
            transaction.Start();
            // Beams 10 and 11, both wrapped with the host document because neither comes from a
            // link.
            List<ElementOrLinkedElement> beams = new[] { 10, 11 }.Select(i => new ElementOrLinkedElement(_doc.GetElement(new ElementId(i)), _doc)).ToList();
            // Builders and measurement managers are created from the given configuration and its
            // settings; the text notes and tags that come back through the out parameters are not
            // used here.
            IList<Dimension> dimensions = _items.ElementMeasurerGeneric.MeasureElements(beams, _items.ElementMeasureBuilderByConfigFactory.Create(config),
                new MeasurementManagerFactoryByConfig(_items.ViewProvider).Create(config.Settings), _items.ParametersProvider,
                out IList<TextNote> notes, out IList<IndependentTag> tags, true, true, true, false);
            // Records the new dimensions against the configuration and the measured elements; this
            // record is what DimensionGroupRepository.Get returns in the tests.
            new DimensionPersister(config, _items.DimensionGroupRepository).SaveDimensions(dimensions, beams.Select(b => b.GetElementAndDocument()), true);
            transaction.Commit();
            return dimensions;
        }

        /// <summary>
        /// Picks is a private static queue on Selection, reached through reflection. Each Enqueue
        /// supplies the answer to one pick, which is why the class runs in a non-parallel
        /// collection.
        /// </summary>
        private static void Pick(int id) =>
            ((Queue<ElementId>)typeof(Selection).GetField("Picks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Enqueue(new ElementId(id));

        [Fact]
        public void UpdatingDimensionsInViewRemakesEachGroupByItsSavedConfiguration()
        {
            MeasureConfiguration config = new DefaultMeasureConfigurationFactory(_doc).Create("Beams");
            IList<Dimension> old = DimensionBeams(config);
            // Turning the vertical total off after the dimensions exist means the remade group is
            // expected to have one dimension fewer: old.Count - 1.
            config.Settings.TotalMeasureDetails.MeasureVerticalTotal = false;
            _items.MeasureConfigRepository.Save(config);

            Assert.Equal(Result.Succeeded, new UpdateDimensionsInView().Start(_uiApp));

            // Every old dimension must be gone from the document, which shows the update deletes
            // and recreates dimensions rather than editing them in place.
            Assert.All(old, d => Assert.Null(_doc.GetElement(d.Id)));
            Assert.Equal(old.Count - 1, Assert.Single(_items.DimensionGroupRepository.Get()).ElementIds.Count);
        }

        [Fact]
        public void DeletingDimensionsInViewForgetsEveryGroup()
        {
            DimensionBeams(new DefaultMeasureConfigurationFactory(_doc).Create("Beams"));

            Assert.Equal(Result.Succeeded, new DeleteDimensionsInView().Start(_uiApp));

            Assert.Empty(_items.DimensionGroupRepository.Get());
        }

        [Fact]
        public void DeletingThePickedDimensionsGroupRemovesItsDimensions()
        {
            IList<Dimension> dimensions = DimensionBeams(new DefaultMeasureConfigurationFactory(_doc).Create("Beams"));
            // Only the first dimension is picked, yet the test expects every dimension of the
            // group to be deleted.
            Pick(dimensions[0].Id.IntegerValue);

            Assert.Equal(Result.Succeeded, new DeleteDimensions().Start(_uiApp));

            Assert.Empty(_items.DimensionGroupRepository.Get());
            Assert.All(dimensions, d => Assert.Null(_doc.GetElement(d.Id)));
        }

        [Fact]
        public void UpdatingThePickedElementsDimensionsRemakesTheirGroup()
        {
            IList<Dimension> old = DimensionBeams(new DefaultMeasureConfigurationFactory(_doc).Create("Beams"));
            // Only beam 10 is picked, yet the remade group has as many element ids as the old one
            // had dimensions.
            Pick(10);

            Assert.Equal(Result.Succeeded, new UpdateDimensions().Start(_uiApp));

            Assert.All(old, d => Assert.Null(_doc.GetElement(d.Id)));
            Assert.Equal(old.Count, Assert.Single(_items.DimensionGroupRepository.Get()).ElementIds.Count);
        }

        [Fact]
        public void DimensioningThePickedElementByTheElementRuleKeepsAGroupWithoutConfiguration()
        {
            Pick(10);

            Assert.Equal(Result.Succeeded, new DimensionElement().Start(_uiApp));

            var group = Assert.Single(_items.DimensionGroupRepository.Get());
            // The element rule is not tied to any saved configuration, so the group is recorded
            // under the name none.
            Assert.Equal("none", group.ConfigName);
            Assert.NotEmpty(group.ElementIds);
        }

        [Fact]
        public void TheConfigurationTreeOpensAtTheConfigurationLastUsed()
        {
            var configurations = new[] { "A", "B" }.Select(n => new MeasureConfigurationWrapper(new MeasureConfiguration { Name = n }, true)).ToList();
            // LastUsedConfiguration holds B's ID, so the provider is expected to return the second
            // wrapper, the very same object.
            _items.AppSettingsRepository.Save(new AppSettings { Name = "AppSettings", LastUsedConfiguration = configurations[1].Model.ID });

            // Built as the provider builds it, after the tree's tabs (which Mono cannot build).
            Assert.Same(configurations[1], new MeasureConfigCollectionProviderById(_items.LastConfigProvider).Provide(configurations));
        }

        [Fact]
        public void ARuleShownInTheTreeTellsTheViewItsCategorysTextNoteParameters()
        {
            // The third constructor argument is passed as null; only the repositories for
            // dimension types, tag types and text note parameters are supplied.
            var details = new MeasurementDetailsViewModel(_items.DimensionTypeRepository, _items.TagTypeRepository, null, _items.TextNoteParameterRepository);
            var changed = new List<string>();
            details.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            var rule = new MeasureRuleWrapper(new DefaultMeasureConfigurationFactory(_doc).Create("Beams").Rules.First());

            // Switching the details shown must raise PropertyChanged for TextNoteParameters, so a
            // bound view reloads that list for the rule's category.
            details.ChangeMeasuremenetDetails(rule, rule.MeasureDetails.First().HorizontalDetails);

            Assert.Contains(nameof(MeasurementDetailsViewModel.TextNoteParameters), changed);
        }

        [Fact]
        public void ATreeNodeOfSeveralRulesGivesThemBackInOrder()
        {
            MeasureRule[] rules = { new MeasureRule { Name = "1" }, new MeasureRule { Name = "2" }, new MeasureRule { Name = "3" } };
            var node = new MeasureRuleWrapper(rules.Take(1).ToList());
            // A node that holds a single rule does not count as nested.
            Assert.False(node.IsNestedRule());

            node.AddRule(rules[1]);
            node.AddRule(rules[2]);
            // Start from rule 1, add rules 2 and 3, then remove 2: the node keeps 1 and 3 in their
            // order and now counts as nested.
            node.RemoveRule(rules[1]);

            Assert.True(node.IsNestedRule());
            Assert.Equal(new[] { "1", "3" }, node.GetRules().Select(r => r.Name));
        }

        [Fact]
        public void TheElementConfigurationSavesTheDimensionTypeThatDimensioningAnElementReads()
        {
            DimensionConfigurationMainViewModel configuration = new DimensionConfigurationMainViewModelProvider(_items).Provide();
            // Before anything is saved, the element rule has no dimension type id.
            Assert.Null(configuration.ConfigurationViewModel.Rule.DimensionType.Id);

            // Assert.Single both checks that the model offers exactly one dimension type (id 2)
            // and returns it for the assignment.
            configuration.ConfigurationViewModel.DimensionType = Assert.Single(configuration.ConfigurationViewModel.DimensionTypes);
            configuration.Save();

            // The saved id is the type's UniqueId, and it is read back through the provider that
            // dimensioning an element uses.
            Assert.Equal(_doc.GetElement(new ElementId(2)).UniqueId, _items.ElementMeasureConfigProvider.Provide().DimensionType.Id);
        }

        [Fact]
        public void ConfigurationsAreReadFromTheSharedFolderOnceItIsTheActiveOne()
        {
            string shared = Path.Combine(_folder, "Shared");
            Directory.CreateDirectory(shared);
            var paths = _items.ConfigurationPathsProvider.Provide();
            paths.Shared = true;
            paths.SharedPath = shared;
            paths.Personal = false;
            // Makes the shared folder the only active source and persists that choice; a null
            // argument is passed to Persist.
            paths.Persist(null);

            // A new path provider that reads the persisted choice from the configuration and
            // settings folders.
            var provider = new ConfigurationPathProvider(new ConfigurationPathConfigProvider(Path.Combine(_folder, "Configurations"), _folder), _doc.DisplayUnitSystem);

            // The expected path is the shared folder plus the display unit system's name with only
            // its first letter capitalised. For example, METRIC becomes Metric.
            Assert.Equal(Path.Combine(shared, _doc.DisplayUnitSystem.ToString().Substring(0, 1) + _doc.DisplayUnitSystem.ToString().Substring(1).ToLower()), provider.Provide());
        }

        [Fact]
        public void ThePanelRunsItsActionsOnTheDocumentItWasOpenedOn()
        {
            DimensionBeams(new DefaultMeasureConfigurationFactory(_doc).Create("Beams"));
            // A panel with a single task action, which runs the delete-in-view start on whatever
            // application the executor hands it.
            var panel = new AsyncMainViewModel(new AsyncExecutor(_uiApp), new TaskActionsProvider(new[]
            {
                new TaskAction(app => new DeleteDimensionsInView().Start(app), "Delete Dimensions in View", "2", null),
            }));

            // The executor was built on _uiApp, so an empty group repository afterwards shows that
            // the action ran against this test's document.
            panel.Execute(Assert.Single(panel.TaskActions));

            Assert.Empty(_items.DimensionGroupRepository.Get());
        }
    }
}
