namespace EvmeVik.Revit.WPFStyles.Application.User.ModelsC.Classes
{
    /// <summary>
    /// Where a main window now is: the screen point its help window docks to (its top-right
    /// corner).
    /// </summary>
    public class MainWindowLocationChangedPayload
    {
        public double Top { get; set; }

        public double Left { get; set; }
    }
}
