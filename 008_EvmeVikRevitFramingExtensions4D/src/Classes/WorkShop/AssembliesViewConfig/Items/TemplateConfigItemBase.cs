namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items
{
    /// <summary>
    /// A template (sheet, schedule, take-off) a workshop configuration uses: the id of the element
    /// in the document it was chosen in (-1 for none) and its name, by which it is found in other
    /// documents.
    /// </summary>
    public abstract class TemplateConfigItemBase
    {
        public int TemplateID { get; set; } = -1;

        public string TemplateName { get; set; }
    }
}
