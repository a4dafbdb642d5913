namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// A workshop drawing configuration as it is offered for choice.
    /// </summary>
    public interface IWorkShopmanager
    {
        string ConfigurationName { get; }
    }
}
