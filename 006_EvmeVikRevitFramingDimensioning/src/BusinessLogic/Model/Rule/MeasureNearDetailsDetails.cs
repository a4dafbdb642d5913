using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

/// <summary>
/// Settings for dimensioning to the nearest element; only horizontal and vertical directions exist,
/// with no length entry.
/// </summary>
public class MeasureNearDetailsDetails
{
    public ElementViewType ViewType { get; set; } = ElementViewType.NearestElement;
    public DisplayModel TagType { get; set; } = DisplayModel.GetNone();

    /// <summary>
    /// Both direction entries are created at construction, so a new instance holds no nulls.
    /// </summary>
    public MeasureNearDetailsDetails()
    {
        Initialize();
    }

    private void Initialize()
    {
        HorizontalDetails = new NearestElementMeasurementDetails();
        VerticalDetails = new NearestElementMeasurementDetails();
    }

    /// <summary>
    /// Represents the name of the associated view in the combo box *MainMeasureDetailsTabs*
    /// </summary>
    /// <example>
    /// "left", "right", "front", "bottom", "top", "length", "default"
    /// </example>
    public string Name { get; set; }

    public NearestElementMeasurementDetails HorizontalDetails { get; set; }
    public NearestElementMeasurementDetails VerticalDetails { get; set; }
}
