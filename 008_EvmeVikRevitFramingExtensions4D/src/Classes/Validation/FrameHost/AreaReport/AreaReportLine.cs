namespace EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost.AreaReport
{
    /// <summary>
    /// One line of the framed area report.
    /// </summary>
    public class AreaReportLine
    {
    }
}
