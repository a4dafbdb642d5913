using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;

/// <summary>
/// Dimensions the members shown in the workshop section views whose configuration item names a
/// dimensioning setup: one chain along the view's right direction, below the members.
/// </summary>
public class FramingAssemblyDimensionManager<T> where T : View
{
    /// <summary>
    /// The gap between the lowest member and the dimension line, on paper (feet).
    /// </summary>
    private const double PaperOffset = 10 / 304.8;

    private readonly UIDocument _uiDoc;
    private readonly List<T> _views;
    private readonly List<Element> _members;
    private readonly AssemblyViewConfig _config;

    /// <summary>
    /// The parameter filters of the smart dimensioning setups are not read here: the chain
    /// takes every member the view shows.
    /// </summary>
    public FramingAssemblyDimensionManager(UIDocument uiDoc, List<T> views, List<Element> members, AssemblyViewConfig config, ISmartDimensionsAvailableParameterFilters parameterFilters)
    {
        _uiDoc = uiDoc;
        _views = views;
        _members = members;
        _config = config;
    }

    /// <summary>
    /// Draws with the dimension type given, else with the document's default.
    /// </summary>
    public void CreateDimensions(DimensionType dimensionType)
    {
        var doc = _uiDoc.Document;
        var dimensioner = new Dimensioner(doc.Create) { DimensionType = dimensionType };
        foreach (var view in _views)
        {
            var item = _config.GetViewParameters(view);
            if (item == null || !item.AssemblieViewType.IsSectionView() || (item.DimensioningTemplate?.DimensioningGUID?.GUID ?? "-1") == "-1")
                continue;
            var visible = new HashSet<ElementId>(new FilteredElementCollector(doc, view.Id).ToElementIds());
            var boxes = _members.Where(x => visible.Contains(x.Id)).Select(x => new { Element = x, Box = x.get_BoundingBox(null) }).Where(x => x.Box != null).ToList();
            if (boxes.Count < 2)
                continue;
            var references = new ReferenceArray();
            boxes.ForEach(x => references.Append(new Reference(x.Element)));
            var across = boxes.SelectMany(x => new[] { x.Box.Min, x.Box.Max }).ToList();
            var right = across.Select(p => p.DotProduct(view.RightDirection)).ToList();
            var lowest = across.Min(p => p.DotProduct(view.UpDirection)) - PaperOffset * view.Scale;
            var depth = across[0].DotProduct(view.ViewDirection);
            XYZ At(double r) => view.RightDirection * r + view.UpDirection * lowest + view.ViewDirection * depth;
            dimensioner.CreateDimension(view, Line.CreateBound(At(right.Min()), At(right.Max())), references);
        }
    }
}
