namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// Tells apart several views of the same type and layer in one configuration (e.g. two front
    /// elevations with different templates); views match only with equal numbers.
    /// </summary>
    public enum AssemblyViewViewNumberId
    {
        Default,
        Second,
        Third,
        Fourth,
        Fifth,
    }
}
