/*
 * Checks the CNC export's three-row filter dialog from end to end against a small framing model.
 * The constructor builds the list of offered filters, and EditedDialog fills the rows. SaveAndRead
 * turns each row into a persisted rule and round-trips the rules through XML. The tests then
 * either turn the rules back into a filter that Searcher runs over instances 10, 11 and 12, or
 * load them into fresh dialog rows. Dialog rows, saved rules and the offered list all refer to one
 * filter by the same Name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Common.BooleanOperations;
using EvmeVik.Common.Filtering.Implementations.FiltersBy;
using EvmeVik.Common.Filtering.Interfaces;
using EvmeVik.Common.Filtering.Model;
using EvmeVik.CommonControls.Filtering.Implementations.FiltersBy;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingDimensioning.Common.Searching;
using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.FilterTypes;
using EvmeVik.Utilities.SerializationUtils;
using Xunit;

namespace EvmeVik.Tests.Filtering
{
    /// <summary>
    /// The CNC export's three-filter dialog: the type parameter filters 008 offers
    /// (FilterTypesViewModel), the dialog rows it builds (AdvancedExportSettingsFiltersVms), the rows
    /// saved as XML and read back, and the saved rules selecting elements of a small model through
    /// 006's Searcher.
    /// </summary>
    public class SavedFiltersTests : IDisposable
    {
        /// <summary>
        /// There are three instances: 10 is a 2x4 (Width 0.29, family Stud, mark S1), 11 is a 2x6
        /// (0.46, Stud, S2) and 12 is a Nailer 45 (0.15, family Nailer, mark N1). Each of the three
        /// rules splits them differently.
        /// </summary>
        private const string Model = @"<model title='Frames'>
  <element class='Family' id='1' name='Stud' category='OST_StructuralFraming' />
  <element class='Family' id='2' name='Nailer' category='OST_StructuralFraming' />
  <element class='FamilySymbol' id='3' name='2x4' category='OST_StructuralFraming' family='1'>
    <param name='Width' storage='Double' spec='spec:Length'>0.29</param>
    <param name='Grade' storage='String'>C16</param>
  </element>
  <element class='FamilySymbol' id='4' name='2x6' category='OST_StructuralFraming' family='1'>
    <param name='Width' storage='Double' spec='spec:Length'>0.46</param>
    <param name='Grade' storage='String'>C24</param>
  </element>
  <element class='FamilySymbol' id='5' name='Nailer 45' category='OST_StructuralFraming' family='2'>
    <param name='Width' storage='Double' spec='spec:Length'>0.15</param>
  </element>
  <element class='FamilyInstance' id='10' name='2x4' category='OST_StructuralFraming' type='3'>
    <param builtin='ALL_MODEL_MARK' name='Mark' storage='String'>S1</param>
  </element>
  <element class='FamilyInstance' id='11' name='2x6' category='OST_StructuralFraming' type='4'>
    <param builtin='ALL_MODEL_MARK' name='Mark' storage='String'>S2</param>
  </element>
  <element class='FamilyInstance' id='12' name='Nailer 45' category='OST_StructuralFraming' type='5'>
    <param builtin='ALL_MODEL_MARK' name='Mark' storage='String'>N1</param>
  </element>
</model>";

        /// <summary>
        /// xUnit builds one instance per test and each gets a new GUID folder, so no two tests
        /// share model.xml or rules.xml.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly List<IFilterBy<Element, Parameter, object>> _available;

        public SavedFiltersTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);

            // The type parameters of a stud, as 008 offers them, then the instance mark and the
            // family name filter as 006 builds it.
            var typeFilters = new FilterTypesViewModel();
            // The symbol with id 4 supplies the type parameters, so Width and Grade become offered
            // filters under those names.
            FilterTypesViewModel.ProvideParameterFilters(typeFilters, _doc, _doc.GetElement(new ElementId(4)).GetOrderedParameters().ToList());
            var familyName = ElementFilterByFactory.GetBuiltinParameterFilter(BuiltInParameter.ELEM_FAMILY_PARAM, _doc, StorageType.String, null, false);
            // FamilyNameProvider is the value source of this filter, and the results below show
            // "nailer" matching family Nailer.
            familyName.ValueProvider = new FamilyNameProvider();
            // The EmptyFilterBy comes first in the list, and a new dialog's rows start on it, as
            // the "<None>" name asserted in EditedDialog shows.
            _available = new List<IFilterBy<Element, Parameter, object>> { new EmptyFilterBy<Element, Parameter>() };
            _available.AddRange(typeFilters.AvailableFilters);
            // Mark comes from instance 10's ALL_MODEL_MARK parameter, so this filter tests
            // instance values while Width tests type values.
            _available.Add(ElementFilterByFactory.GetParameterFilter(_doc.GetElement(new ElementId(10)).get_Parameter(BuiltInParameter.ALL_MODEL_MARK), _doc, true));
            _available.Add(familyName);
        }

        public void Dispose()
        {
            // The recursive delete also removes any rules.xml that SaveAndRead wrote.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Single throws when no offered filter has the name, or when more than one has it.
        /// </summary>
        private IFilterBy<Element, Parameter, object> Offered(string name) => _available.Single(x => x.Name == name);

        /// <summary>
        /// The criteria is looked up in the row's AvailableCriterias after the filter is set, by
        /// its Guid string such as "Greater". Single throws if the row does not offer that
        /// criteria.
        /// </summary>
        private static void SetRow(FilterVmModel<Element, Parameter, object> row, IFilterBy<Element, Parameter, object> filter,
            string criteria, string searchTerm, BooleanOperation booleanOperation)
        {
            row.CurrentFilter = filter;
            row.CurrentCriteria = row.AvailableCriterias.Single(x => x.Guid == criteria);
            row.CurrentSearchTerm = searchTerm;
            row.CurrentBooleanOperation = booleanOperation;
        }

        /// <summary>
        /// The rows saved as the configuration managers do, written as XML and read back.
        /// </summary>
        private FilteringRules SaveAndRead(FilteringBy3ViewModel<Element, Parameter, object> dialog)
        {
            // Each row is converted on its own into the slot of the same position, so every
            // boolean operation keeps its place in the order.
            var rules = new FilteringRules();
            rules.Filters[0] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(dialog.Filter1);
            rules.Filters[1] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(dialog.Filter2);
            rules.Filters[2] = PersitedFilterWithBooleanOperationManager<Element, Parameter>.Convert(dialog.Filter3);
            // Every call overwrites the same rules.xml, so a test that calls this twice reads only
            // the second dialog.
            string file = Path.Combine(_folder, "rules.xml");
            Serializer.SerializeXml(rules, file);
            return (FilteringRules)Serializer.DeserializeXml(typeof(FilteringRules), file, false, false);
        }

        /// <summary>
        /// Width &gt; 0.3, or of the Nailer family, and marked N...: joined from left to right.
        /// </summary>
        private FilteringBy3ViewModel<Element, Parameter, object> EditedDialog()
        {
            var dialog = new AdvancedExportSettingsFiltersVms().ConstructFilteringBy3ViewModel(_available);
            Assert.Equal("<None>", dialog.Filter1.CurrentFilter.Name);
            // The term is typed with a comma as the decimal separator, and the saved CriteriaApi
            // is asserted later to be 0.3.
            SetRow(dialog.Filter1, Offered("Width"), "Greater", "0,3", BooleanOperation.And);
            SetRow(dialog.Filter2, Offered("Elem Family Param"), "Equals", "nailer", BooleanOperation.Or);
            SetRow(dialog.Filter3, Offered("Mark"), "BeginsWith", "N", BooleanOperation.And);
            return dialog;
        }

        /// <summary>
        /// Runs the filter over instances 10, 11 and 12 in that order and returns the ids it keeps.
        /// The tests compare these ids as ordered arrays.
        /// </summary>
        private int[] Selected(IFilter<Element> filter) =>
            new Searcher<Element>(filter).Search(new[] { 10, 11, 12 }.Select(id => _doc.GetElement(new ElementId(id)))).Select(e => e.Id.IntegerValue).ToArray();

        [Fact]
        public void SavedRulesReadBackSelectTheElementsTheDialogDescribed()
        {
            FilteringRules read = SaveAndRead(EditedDialog());

            Assert.Equal(3, read.Filters.Length);
            // The comma term "0,3" is saved as the number 0.3.
            Assert.Equal(0.3, read.Filters[0].CriteriaApi);
            // Each row's operation joins it to the result of the rows above it, giving (Width >
            // 0.3 Or family Nailer) And mark begins with N. Instance 10 gives (false Or false) And
            // false. Instance 11 gives (true Or false) And false for S2. Instance 12 gives (false
            // Or true) And true for N1, so only 12 is selected.
            Assert.Equal(new[] { 12 }, Selected(FilteringRulesConverterToFilter<Element, Parameter>.ConstructFilter(read, _available)));

            read.Filters[2].BooleanOperation = BooleanOperation.Or;
            // With the third row switched to Or, the rule becomes (Width Or family) Or mark. That
            // lets 11 in by its width of 0.46, while 10 still fails all three rows.
            Assert.Equal(new[] { 11, 12 }, Selected(FilteringRulesConverterToFilter<Element, Parameter>.ConstructFilter(read, _available)));
        }

        [Fact]
        public void SavedRulesComeBackIntoTheDialogRows()
        {
            FilteringRules read = SaveAndRead(EditedDialog());
            var dialog = new AdvancedExportSettingsFiltersVms().ConstructFilteringBy3ViewModel(_available);

            // Fills a row from a saved rule, and the row comes back showing the same filter name.
            PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(dialog.Filter1, read.Filters[0]);
            PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(dialog.Filter2, read.Filters[1]);

            Assert.Equal("Width", dialog.Filter1.CurrentFilter.Name);
            Assert.Equal("Greater", dialog.Filter1.CurrentCriteria.Guid);
            // The restored term is "0.3" with a dot, not the "0,3" that was typed.
            Assert.Equal("0.3", dialog.Filter1.CurrentSearchTerm);
            Assert.Equal("nailer", dialog.Filter2.CurrentSearchTerm);
            Assert.Equal(BooleanOperation.Or, dialog.Filter2.CurrentBooleanOperation);

            // A null rule puts the row back on the "<None>" filter and clears its term.
            PersitedFilterWithBooleanOperationManager<Element, Parameter>.SetValuesByConfig(dialog.Filter1, null);
            Assert.Equal("<None>", dialog.Filter1.CurrentFilter.Name);
            Assert.Null(dialog.Filter1.CurrentSearchTerm);
        }

        [Fact]
        public void RulesOfFiltersNoLongerOfferedOrLeftOnNoneLetEveryElementThrough()
        {
            FilteringRules read = SaveAndRead(new AdvancedExportSettingsFiltersVms().ConstructFilteringBy3ViewModel(_available));
            // When every row is left on "<None>", nothing is filtered out.
            Assert.Equal(new[] { 10, 11, 12 }, Selected(FilteringRulesConverterToFilter<Element, Parameter>.ConstructFilter(read, _available)));

            read = SaveAndRead(EditedDialog());
            // With no filters offered, the saved rules remove nothing and all three instances
            // pass.
            Assert.Equal(new[] { 10, 11, 12 }, Selected(FilteringRulesConverterToFilter<Element, Parameter>.ConstructFilter(read, new List<IFilterBy<Element, Parameter, object>>())));
        }
    }
}
