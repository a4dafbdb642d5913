namespace EvmeVik.CommonControls.UI.ItemsSelection
{
    /// <summary>
    /// View model behind a combo box that offers Revit items (types, parameters) to pick from.
    /// </summary>
    public class ComboBoxRevitVM
    {
    }
}
