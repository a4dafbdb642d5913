using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;

/// <summary>
/// Dimensions the members shown in the workshop section views whose configuration item names a
/// smart dimension configuration (its dimensioning template, or a smart assemblies setup choosing
/// one): each view is measured by that configuration's rules and totals, as the smart dimensions
/// measure a view.
/// </summary>
public class FramingAssemblyDimensionManager<T> where T : View
{
    private readonly UIDocument _uiDoc;
    private readonly List<T> _views;
    private readonly List<Element> _members;
    private readonly AssemblyViewConfig _config;
    private readonly ISmartDimensionsAvailableParameterFilters _parameterFilters;

    public FramingAssemblyDimensionManager(UIDocument uiDoc, List<T> views, List<Element> members, AssemblyViewConfig config, ISmartDimensionsAvailableParameterFilters parameterFilters)
    {
        _uiDoc = uiDoc;
        _views = views;
        _members = members;
        _config = config;
        _parameterFilters = parameterFilters;
    }

    /// <summary>
    /// Draws with the dimension type given where the rules name none, else with the document's
    /// default. With smart assemblies setups given, an item names one of them, and that setup's
    /// chosen smart dimension configuration measures the view.
    /// </summary>
    public void CreateDimensions(DimensionType dimensionType, List<SmartAssembliesSettingsVM> setups = null)
    {
        var doc = _uiDoc.Document;
        List<MeasureConfiguration> configurations = null;
        foreach (var view in _views)
        {
            var item = _config.GetViewParameters(view);
            var guid = item?.DimensioningTemplate?.DimensioningGUID?.GUID ?? "-1";
            if (item == null || !item.AssemblieViewType.IsSectionView() || guid == "-1")
                continue;
            guid = setups?.FirstOrDefault(x => x.GUID == guid)?.SmartDimensionSettings.DimensionsComboboxVm.SelectedConfiguration?.Guid ?? guid;
            var configuration = (configurations ??= SmartDimensionConfigurationRepository.GetRepository(doc).Get()).FirstOrDefault(x => x.ID.ToString() == guid);
            if (configuration == null)
                continue;
            var visible = new HashSet<ElementId>(new FilteredElementCollector(doc, view.Id).ToElementIds());
            var viewProvider = new QuickProvider<View>(view);
            new ElementMeasurerGeneric(new Measurer(view), new Dimensioner(doc.Create) { DimensionType = dimensionType }, viewProvider, new QuickProvider<Document>(doc))
                .MeasureElements(_members.Where(x => visible.Contains(x.Id)).Select(x => new ElementOrLinkedElement(x, doc)),
                    new ElementMeasureBuilderByConfigurationFactory(null, null, null, null, null).Create(configuration),
                    new MeasurementManagerFactoryByConfig(viewProvider).Create(configuration.Settings), _parameterFilters as SmartDimensionsAvailableParametersProvider,
                    out _, out _, true, true, true, configuration.Settings.TotalMeasureDetails.MoveOutIntersectedDimensionText);
        }
    }
}
