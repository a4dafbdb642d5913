namespace EvmeVik.Revit.MenuBuilder
{
    /// <summary>
    /// A drop-down button of the add-in's ribbon panel (the main button of a tool, whose image the
    /// tool sets).
    /// </summary>
    public class DropDownButton
    {
    }
}
