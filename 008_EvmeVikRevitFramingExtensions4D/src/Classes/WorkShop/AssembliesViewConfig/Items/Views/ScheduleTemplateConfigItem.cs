namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Views
{
    /// <summary>
    /// The schedule the assembly part lists are made from (TemplateConfigItemBase).
    /// </summary>
    public class ScheduleTemplateConfigItem : TemplateConfigItemBase
    {
    }
}
