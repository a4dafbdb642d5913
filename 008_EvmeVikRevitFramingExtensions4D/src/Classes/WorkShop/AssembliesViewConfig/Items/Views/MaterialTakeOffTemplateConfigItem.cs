namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Views
{
    /// <summary>
    /// The material take-off schedule the assembly take-offs are made from (TemplateConfigItemBase).
    /// </summary>
    public class MaterialTakeOffTemplateConfigItem : TemplateConfigItemBase
    {
    }
}
