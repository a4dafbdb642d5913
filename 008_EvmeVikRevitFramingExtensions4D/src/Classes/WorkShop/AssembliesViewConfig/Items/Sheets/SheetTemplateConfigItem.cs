namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Sheets
{
    /// <summary>
    /// The sheet (title block sheet) the assembly sheets are made from (TemplateConfigItemBase).
    /// </summary>
    public class SheetTemplateConfigItem : TemplateConfigItemBase
    {
    }
}
