using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Models
{
    /// <summary>
    /// One row of the overview of all rules' shared settings.
    /// </summary>
    public class CommonMeasureDetailsDisplay
    {
        public CommonMeasureDetailsDisplay(string name, CommonMeasureDetailsWrapper details)
        {
            Name = name;
            Details = details;
        }

        public string Name { get; }

        public CommonMeasureDetailsWrapper Details { get; }
    }
}
